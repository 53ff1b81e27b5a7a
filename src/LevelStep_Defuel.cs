/// <summary>
/// Dumping fuel from one tank: accomplished while that tank is filled to the given fraction or
/// less.
/// </summary>
public class LevelStep_Defuel : LevelStep
{
	private FuelManager.TankPosition tank;
	private float ratio;

	public LevelStep_Defuel(TextMessageEntity _message, FuelManager.TankPosition _tank, float _ratio) : base(_message)
	{
		tank = _tank;
		ratio = _ratio;
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.fuelManager.getTankRatio(tank) <= ratio;
	}
}
