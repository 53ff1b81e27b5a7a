/// <summary>
/// Watches one engine for a breakdown: accomplished while the engine is not broken (some
/// efficiency left). Mission 0002 polls it to change its course once the engine has broken.
/// </summary>
public class LevelStep_EngineBroked : LevelStep
{
	private int engineIndex;

	public LevelStep_EngineBroked(int _engineIndex) : base(null)
	{
		engineIndex = _engineIndex;
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].Efficency > 0f;
	}
}
