/// <summary>
/// On the way down: once the aircraft is at or below the given height above the ground (metres),
/// its first engine breaks down and the step is accomplished.
/// </summary>
public class LevelStep_DamageEngineAtAlt : LevelStep
{
	private float altitude;
	private bool damaged;

	public LevelStep_DamageEngineAtAlt(TextMessageEntity _message, float _altitude) : base(_message)
	{
		altitude = _altitude;
	}

	public override void Init()
	{
		base.Init();
		damaged = false;
		damageIfLow();
	}

	public override void Update()
	{
		damageIfLow();
		base.Update();
	}

	public override bool isAccomplished()
	{
		return damaged;
	}

	private void damageIfLow()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		if (!damaged && aircraft.Altitude <= altitude)
		{
			aircraft.goEngineManager[0].BrokeEngine();
			damaged = true;
		}
	}
}
