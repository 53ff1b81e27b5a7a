using UnityEngine;

/// <summary>
/// A knob of the autopilot panel, for one mode (speed, heading, altitude or vertical speed, see
/// AircraftAutopilot). Turning it turns the knob and moves the mode's target by valuePerDegree for
/// each degree; pressing it switches the mode on or off through InputManager. The keyboard turns it
/// with KeyRotate, in degrees a second, and presses it with OnOff (KeyBinder); a finger drags it
/// (OnDrag) and taps it (OnClick); either way, used, it hides its hint as a press on it does. The
/// target moves in whole steps, the unit the cockpit shows it in.
/// </summary>
public class GUI_AutopilotRotor : MonoBehaviour {

	public enum AutopilotMode
	{
		SPD,
		HDG,
		ALT,
		VS
	}

	public AutopilotMode mode;
	public Transform knob;
	// target units (m/s, degrees, metres, m/s) per degree of knob
	public float valuePerDegree = 1f;
	// the target's step, in target units
	public float step = 1f;
	// the turn not yet a whole step, in steps
	private float turned;

	// a drag right or up turns it clockwise, a degree a pixel
	void OnDrag(Vector2 delta)
	{
		Rotate(delta.x + delta.y);
	}

	void OnClick()
	{
		OnOff();
	}

	public void KeyRotate(float degreesPerSecond)
	{
		Rotate(degreesPerSecond * Time.deltaTime);
	}

	public void OnOff()
	{
		GetComponent<SingleControlManager>().OnPress(true);
		AircraftAutopilot autoPilot = Level.ActiveLevel.ActiveAircraft.AutoPilot;
		switch (mode)
		{
			case AutopilotMode.SPD:
				InputManager.ActiveInputManager.setAutoPilot_SPD_On(!autoPilot.spdOn);
				break;
			case AutopilotMode.HDG:
				InputManager.ActiveInputManager.setAutoPilot_HDG_On(!autoPilot.hdgOn);
				break;
			case AutopilotMode.ALT:
				InputManager.ActiveInputManager.setAutoPilot_ALT_On(!autoPilot.altOn);
				break;
			case AutopilotMode.VS:
				InputManager.ActiveInputManager.setAutoPilot_VS_On(!autoPilot.vsOn);
				break;
		}
	}

	private void Rotate(float angle)
	{
		GetComponent<SingleControlManager>().OnPress(true);
		knob.Rotate(Vector3.back * angle);

		AircraftAutopilot autoPilot = Level.ActiveLevel.ActiveAircraft.AutoPilot;
		turned += angle * valuePerDegree / step;
		float steps = (int)turned;
		turned -= steps;
		switch (mode)
		{
			case AutopilotMode.SPD:
				autoPilot.spdTarget = Mathf.Max(0f, Stepped(autoPilot.spdTarget, steps));
				break;
			case AutopilotMode.HDG:
				// a heading goes round: 0 to 360
				autoPilot.hdgTarget = Mathf.Repeat(Stepped(autoPilot.hdgTarget, steps), 360f);
				break;
			case AutopilotMode.ALT:
				autoPilot.altTarget = Mathf.Max(0f, Stepped(autoPilot.altTarget, steps));
				break;
			case AutopilotMode.VS:
				autoPilot.vsTarget = Stepped(autoPilot.vsTarget, steps);
				break;
		}
	}

	// the target, on the nearest whole step, moved by steps
	private float Stepped(float target, float steps)
	{
		return (Mathf.Round(target / step) + steps) * step;
	}
}
