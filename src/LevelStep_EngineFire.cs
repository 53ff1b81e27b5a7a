/// <summary>
/// An engine fire to be put out: accomplished while the engine (every engine for -1) is not
/// burning, its fire effect off. Missions also poll it and turn to their fire steps while it is not.
/// </summary>
public class LevelStep_EngineFire : LevelStep
{
	private int engineIndex;

	public LevelStep_EngineFire(TextMessageEntity _message, int _engineIndex) : base(_message)
	{
		engineIndex = _engineIndex;
	}

	public override bool isAccomplished()
	{
		EnginesManager engines = Level.ActiveLevel.ActiveAircraft.goEngineManager;
		if (engineIndex >= 0)
		{
			return !engines[engineIndex].fireEffect.activeSelf;
		}
		foreach (Engine engine in engines.engines)
		{
			if (engine.fireEffect.activeSelf)
			{
				return false;
			}
		}
		return true;
	}
}
