/// <summary>
/// Easing a failing engine: accomplished while the engine gives no more than the given thrust (0 to
/// 1), whether the throttle has been brought back or the engine switched off.
/// </summary>
public class LevelStep_EngineDown : LevelStep
{
	private int engineIndex;
	private float maxThrust;

	public LevelStep_EngineDown(TextMessageEntity _message, int _engineIndex, float _maxThrust, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		engineIndex = _engineIndex;
		maxThrust = _maxThrust;
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].Thrust <= maxThrust;
	}
}
