/// <summary>
/// Flying away from the navigation target (the mission airport): accomplished while the aircraft
/// is farther than the given distance (metres, on the ground plane) from it.
/// </summary>
public class LevelStep_FlyFrom : LevelStep
{
	private float distance;

	public LevelStep_FlyFrom(TextMessageEntity _message, float _distance) : base(_message)
	{
		distance = _distance;
	}

	public override bool isAccomplished()
	{
		return RW_NavigationManager.instance.NavigationState.Distance > distance;
	}
}
