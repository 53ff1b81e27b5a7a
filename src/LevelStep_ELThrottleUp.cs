/// <summary>
/// Throttle up: accomplished while the throttle is at the given level or above.
/// </summary>
public class LevelStep_ELThrottleUp : LevelStep
{
	private float level;

	public LevelStep_ELThrottleUp(TextMessageEntity _message, float _level, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		level = _level;
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Potenza >= level;
	}
}
