/// <summary>
/// Landed at the airport named by ident: accomplished while the aircraft is on the ground (from the
/// first touch on) after a touchdown there (Aircraft.AtterratoIn). Missions also poll it, to cut a
/// briefing short on an early landing or to start the landing again when the aircraft is back in
/// the air.
/// </summary>
public class LevelStep_ELLandingAirbaseTutorial : LevelStep
{
	private string ident;

	public LevelStep_ELLandingAirbaseTutorial(TextMessageEntity _message, string _ident) : base(_message)
	{
		ident = _ident;
	}

	public override bool isAccomplished()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		bool onGround = aircraft.Stato == eAereoState.ATTERRAGGIO || aircraft.Stato == eAereoState.ATERRA ||
			aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR;
		return onGround && aircraft.AtterratoIn == ident;
	}
}
