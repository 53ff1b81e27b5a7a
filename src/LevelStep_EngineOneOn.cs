/// <summary>
/// Switching on a first engine: accomplished while any engine is starting or running.
/// </summary>
public class LevelStep_EngineOneOn : LevelStep
{
	public LevelStep_EngineOneOn(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		foreach (Engine engine in Level.ActiveLevel.ActiveAircraft.goEngineManager.engines)
		{
			if (engine.CurrentEngineState != Engine.EngineState.Off)
			{
				return true;
			}
		}
		return false;
	}
}
