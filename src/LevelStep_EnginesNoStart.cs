/// <summary>
/// Engines off: accomplished while every engine is off (none running or still starting).
/// </summary>
public class LevelStep_EnginesNoStart : LevelStep
{
	public LevelStep_EnginesNoStart(TextMessageEntity _message) : base(_message)
	{
	}

	public override bool isAccomplished()
	{
		foreach (Engine engine in Level.ActiveLevel.ActiveAircraft.goEngineManager.engines)
		{
			if (engine.CurrentEngineState != Engine.EngineState.Off)
			{
				return false;
			}
		}
		return true;
	}
}
