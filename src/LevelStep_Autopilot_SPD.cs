using UnityEngine;

/// <summary>
/// Setting the autopilot's speed knob: accomplished once the target reads the speed asked (the
/// units of StateManager.Speed), compared in whole knots as the cockpit shows it. With waitReached
/// the aircraft must also have come within 5 knots of it.
/// </summary>
public class LevelStep_Autopilot_SPD : LevelStep
{
	private const float reachedTolerance = 5f * StateManager.meterToKnotDivision;

	private float speed;
	private bool waitReached;

	public LevelStep_Autopilot_SPD(TextMessageEntity _message, float _speed, bool _waitReached, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
		speed = _speed;
		waitReached = _waitReached;
	}

	public override bool isAccomplished()
	{
		float target = Level.ActiveLevel.ActiveAircraft.AutoPilot.spdTarget;
		bool knobSet = Mathf.RoundToInt(target / StateManager.meterToKnotDivision) == Mathf.RoundToInt(speed / StateManager.meterToKnotDivision);
		return knobSet && (!waitReached || Mathf.Abs(StateManager.ActiveStateManager.Speed - speed) <= reachedTolerance);
	}
}
