using UnityEngine;

/// <summary>
/// The aircraft's state in one replay frame: pose and speed, flight state, controls, gear, flaps,
/// fuel dumping and the model options, plus the events that happened since the frame before.
/// </summary>
public class ObjectFrameAircraft : ObjectFrame
{
	public string Events;

	public eAereoState StatoAereo;
	public float Potenza;
	public float Airbrake;
	public float AsseH;
	public float AsseV;
	public Vector3 Velocity;

	public eGearState GearState;
	public bool GearBroken;
	public float Flaps;

	public float inversori;
	public float rudder;
	public bool brokenRudder;

	public bool defuelLeft;
	public bool defuelRight;

	public bool OptionA;
	public bool OptionB;
	public float OptionAState;
	public float OptionBState;
}
