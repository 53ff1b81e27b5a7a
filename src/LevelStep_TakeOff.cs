/// <summary>
/// Take-off: accomplished while the aircraft is flying at the given height above the ground
/// (metres) or higher and, when a distance is given, at least that many metres from the mission
/// reference point (the ILS of the mission runway, Level.MissionReferencePoint). Missions also poll
/// it to start the take-off again when the aircraft is back down, or to skip ahead when the player
/// took off early.
/// </summary>
public class LevelStep_TakeOff : LevelStep
{
	private float distance;
	private float altitude;

	public LevelStep_TakeOff(TextMessageEntity _message, float _altitude) : this(_message, 0f, _altitude, null, null, null)
	{
	}

	public LevelStep_TakeOff(TextMessageEntity _message, float _distance, float _altitude) : this(_message, _distance, _altitude, null, null, null)
	{
	}

	public LevelStep_TakeOff(TextMessageEntity _message, float _distance, float _altitude, string _tutorialControlName, string _tutorialVerb) : this(_message, _distance, _altitude, _tutorialControlName, _tutorialVerb, null)
	{
	}

	public LevelStep_TakeOff(TextMessageEntity _message, float _distance, float _altitude, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		distance = _distance;
		altitude = _altitude;
	}

	public override bool isAccomplished()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		if (aircraft.Stato != eAereoState.INVOLO || aircraft.Altitude < altitude)
		{
			return false;
		}
		return distance <= 0f || StateManager.ActiveStateManager.DistanceForMissionPoint() >= distance;
	}
}
