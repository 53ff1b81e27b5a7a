/// <summary>
/// Autopilot modes and their targets. The modes are switched through InputManager and flown by
/// Aircraft.FixedUpdate: heading in degrees, altitude in metres, vertical speed and speed in the
/// units of StateManager. Altitude hold takes precedence over vertical-speed hold.
/// </summary>
public class AircraftAutopilot
{
	public bool hdgOn;
	public float hdgTarget;

	public bool altOn;
	public float altTarget;

	public bool vsOn;
	public float vsTarget;

	public bool spdOn;
	public float spdTarget;
}
