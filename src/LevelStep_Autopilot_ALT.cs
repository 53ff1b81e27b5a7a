using UnityEngine;

/// <summary>
/// Setting the autopilot's altitude knob: accomplished once the target reads the altitude asked
/// (metres), compared in whole feet as the cockpit shows it. With waitReached the aircraft must also
/// have come within 50 feet of it.
/// </summary>
public class LevelStep_Autopilot_ALT : LevelStep
{
	private const float reachedTolerance = 50f * StateManager.meterToFeetDivision;

	private float altitude;
	private bool waitReached;

	public LevelStep_Autopilot_ALT(TextMessageEntity _message, float _altitude, bool _waitReached, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
		altitude = _altitude;
		waitReached = _waitReached;
	}

	public override bool isAccomplished()
	{
		float target = Level.ActiveLevel.ActiveAircraft.AutoPilot.altTarget;
		bool knobSet = Mathf.RoundToInt(target / StateManager.meterToFeetDivision) == Mathf.RoundToInt(altitude / StateManager.meterToFeetDivision);
		return knobSet && (!waitReached || Mathf.Abs(StateManager.ActiveStateManager.Altitude - altitude) <= reachedTolerance);
	}
}
