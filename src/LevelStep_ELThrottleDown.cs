/// <summary>
/// Throttle back: accomplished while the throttle is at the given level or below. It points at
/// the throttle lever of panel 0 with its "down" hint.
/// </summary>
public class LevelStep_ELThrottleDown : LevelStep
{
	private float level;

	public LevelStep_ELThrottleDown(TextMessageEntity _message, float _level, TextMessagePool _messagePool) : base(_message, _messagePool, "0_Throttle", "down")
	{
		level = _level;
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Potenza <= level;
	}
}
