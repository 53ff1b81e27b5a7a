/// <summary>
/// The one step of a free flight (Level_FlightSimulator). On every fixed step it rolls the random
/// failures (DamagesManager.DamagePool), at the chance chosen for the aircraft
/// (AircraftSetup_Damage{model}). It is accomplished, which ends the flight with a win, once the
/// aircraft has flown and then landed and stopped at the last airport of the flight plan. The
/// landings start in flight; a take-off flies once it leaves the ground it was set down on (every
/// level sets the aircraft in flight first, and a ground start drops it onto the runway).
/// </summary>
public class LevelStep_FlightSimulator : LevelStep
{
	private FlightSimulator.FlightSimulatorType type;
	private string destination;
	private bool hasFlown;
	private bool wasOnGround;

	public LevelStep_FlightSimulator(FlightSimulator.FlightSimulatorType _type) : base(null)
	{
		type = _type;
	}

	public override void Init()
	{
		base.Init();
		destination = RW_Main.FlightPlan.Points[RW_Main.FlightPlan.Points.Count - 1].Ident;
		hasFlown = type != FlightSimulator.FlightSimulatorType.TakeOff;
		wasOnGround = false;
	}

	public override void Update()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		if (aircraft.Stato != eAereoState.INVOLO)
		{
			wasOnGround = true;
		}
		else if (wasOnGround)
		{
			hasFlown = true;
		}
		aircraft.damageManager.DamagePool();
		base.Update();
	}

	public override bool isAccomplished()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		bool stopped = aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR;
		return hasFlown && stopped && aircraft.AtterratoIn == destination;
	}
}
