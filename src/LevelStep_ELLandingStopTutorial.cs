/// <summary>
/// Landed and stopped at the airport named by ident: accomplished while the aircraft, after a
/// touchdown there (Aircraft.AtterratoIn), stands at the base (ATTERRATOBASE, nearly stopped, or in
/// the hangar). Missions also poll it to cut a briefing short on an early landing.
/// </summary>
public class LevelStep_ELLandingStopTutorial : LevelStep
{
	private string ident;

	public LevelStep_ELLandingStopTutorial(TextMessageEntity _message, string _ident) : this(_message, _ident, null, null, null)
	{
	}

	public LevelStep_ELLandingStopTutorial(TextMessageEntity _message, string _ident, TextMessagePool _messagePool) : this(_message, _ident, null, null, _messagePool)
	{
	}

	public LevelStep_ELLandingStopTutorial(TextMessageEntity _message, string _ident, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		ident = _ident;
	}

	public override bool isAccomplished()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		bool stopped = aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR;
		return stopped && aircraft.AtterratoIn == ident;
	}
}
