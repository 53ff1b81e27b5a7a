/// <summary>
/// Starting the engines: by default accomplished while every engine is running. Without
/// allEngines one engine is enough, and without running an engine that is still starting counts.
/// </summary>
public class LevelStep_EngineStartAll : LevelStep
{
	private bool allEngines;
	private bool running;

	public LevelStep_EngineStartAll(TextMessageEntity _message) : this(_message, true, true)
	{
	}

	public LevelStep_EngineStartAll(TextMessageEntity _message, bool _allEngines, bool _running) : base(_message)
	{
		allEngines = _allEngines;
		running = _running;
	}

	public override bool isAccomplished()
	{
		int started = 0;
		Engine[] engines = Level.ActiveLevel.ActiveAircraft.goEngineManager.engines;
		foreach (Engine engine in engines)
		{
			if (running ? engine.CurrentEngineState == Engine.EngineState.Started : engine.CurrentEngineState != Engine.EngineState.Off)
			{
				started++;
			}
		}
		return allEngines ? started == engines.Length : started > 0;
	}
}
