/// <summary>
/// Speed to reach: accomplished while the aircraft's speed (m/s) is at the given value or above.
/// Missions also poll it, and it turns false again once the aircraft is slower.
/// </summary>
public class LevelStep_ReachSpeed : LevelStep
{
	private float speed;

	public LevelStep_ReachSpeed(TextMessageEntity _message, float _speed) : this(_message, _speed, null, null, null)
	{
	}

	public LevelStep_ReachSpeed(TextMessageEntity _message, float _speed, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		speed = _speed;
	}

	public override bool isAccomplished()
	{
		return StateManager.ActiveStateManager.Speed >= speed;
	}
}
