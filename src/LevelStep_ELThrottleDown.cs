/// <summary>
/// Throttle back: accomplished while the throttle is at the given level or below.
/// </summary>
public class LevelStep_ELThrottleDown : LevelStep
{
	private float level;

	public LevelStep_ELThrottleDown(TextMessageEntity _message, float _level, TextMessagePool _messagePool) : base(_message, _messagePool, null, null)
	{
		level = _level;
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Potenza <= level;
	}
}
