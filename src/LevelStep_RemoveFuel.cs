/// <summary>
/// A tank loses all its fuel: the step empties it when it starts and passes on while it is empty.
/// </summary>
public class LevelStep_RemoveFuel : LevelStep
{
	private FuelManager.TankPosition tank;

	public LevelStep_RemoveFuel(FuelManager.TankPosition _tank) : base(null)
	{
		tank = _tank;
	}

	public override void Init()
	{
		base.Init();
		FuelManager fuelManager = Level.ActiveLevel.ActiveAircraft.fuelManager;
		if (tank == FuelManager.TankPosition.Left)
		{
			fuelManager.leftQuantity = 0f;
		}
		else
		{
			fuelManager.rightQuantity = 0f;
		}
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.fuelManager.getTankRatio(tank) == 0f;
	}
}
