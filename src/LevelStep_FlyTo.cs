/// <summary>
/// Flying towards the navigation target: accomplished while the aircraft is within the given
/// distance (metres, on the ground plane) of it. Missions also poll it, to send the player back
/// to the approach when the aircraft has flown off again, or to skip a briefing once near.
/// </summary>
public class LevelStep_FlyTo : LevelStep
{
	private float distance;

	public LevelStep_FlyTo(TextMessageEntity _message, float _distance) : base(_message)
	{
		distance = _distance;
	}

	public override bool isAccomplished()
	{
		return RW_NavigationManager.instance.NavigationState.Distance <= distance;
	}
}
