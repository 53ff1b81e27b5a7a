using UnityEngine;

/// <summary>
/// Climbing or descending on the vertical-speed autopilot to an altitude (metres): accomplished once
/// the vertical-speed knob reads the rate asked (metres per second, compared in whole feet per
/// minute as the cockpit shows it), with the mode engaged when engaged is set, and, with
/// waitAltitude, once the aircraft has reached the altitude in the direction of the rate.
/// </summary>
public class LevelStep_Autopilot_VS : LevelStep
{
	private float altitude;
	private float verticalSpeed;
	private bool waitAltitude;
	private bool engaged;

	public LevelStep_Autopilot_VS(TextMessageEntity _message, float _altitude, float _verticalSpeed, bool _waitAltitude, bool _engaged) : this(_message, _altitude, _verticalSpeed, _waitAltitude, _engaged, null, null)
	{
	}

	public LevelStep_Autopilot_VS(TextMessageEntity _message, float _altitude, float _verticalSpeed, bool _waitAltitude, bool _engaged, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
		altitude = _altitude;
		verticalSpeed = _verticalSpeed;
		waitAltitude = _waitAltitude;
		engaged = _engaged;
	}

	public override bool isAccomplished()
	{
		AircraftAutopilot autoPilot = Level.ActiveLevel.ActiveAircraft.AutoPilot;
		bool knobSet = feetPerMinute(autoPilot.vsTarget) == feetPerMinute(verticalSpeed);
		if (!knobSet || (engaged && !autoPilot.vsOn))
		{
			return false;
		}
		if (!waitAltitude)
		{
			return true;
		}
		float currentAltitude = StateManager.ActiveStateManager.Altitude;
		return (verticalSpeed >= 0f) ? currentAltitude >= altitude : currentAltitude <= altitude;
	}

	private static int feetPerMinute(float metresPerSecond)
	{
		return Mathf.RoundToInt(metresPerSecond / StateManager.meterToFeetDivision * 60f);
	}
}
