/// <summary>
/// Starting one engine: accomplished while that engine is running. The tutorial named (a
/// "Tutorial_" overlay) is shown with the message and hidden again when the step ends.
/// </summary>
public class LevelStep_EngineOneStart : LevelStep
{
	private int engineIndex;

	public LevelStep_EngineOneStart(TextMessageEntity _message, int _engineIndex) : this(_message, _engineIndex, null)
	{
	}

	public LevelStep_EngineOneStart(TextMessageEntity _message, int _engineIndex, string _tutorialControlName) : base(_message, _tutorialControlName, null)
	{
		engineIndex = _engineIndex;
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].CurrentEngineState == Engine.EngineState.Started;
	}
}
