using UnityEngine;

/// <summary>
/// A spoiler button (0_Gear_And_AirBrakeBR, 2_SimpleBrakeBR): held, it brings the spoilers
/// (InputManager.Airbrake) out toward full, released it takes them in, easing at rate 5 per second
/// as the brake key does (KeyBinder).
/// </summary>
public class SingleControlManager_Airbrake : SingleControlManager
{
	private bool held;
	private float airbrake;

	public override void OnPress(bool pressed)
	{
		base.OnPress(pressed);
		held = pressed;
		airbrake = InputManager.ActiveInputManager.Airbrake;
	}

	// The level releases the held controls before it hides their panel.
	void OnDisable()
	{
		OnPress(false);
	}

	void Update()
	{
		if (held || airbrake > 0f)
		{
			airbrake = Mathf.Lerp(airbrake, held ? 1f : 0f, Time.deltaTime * 5.0f);
			if (!held && airbrake < 0.001f)
			{
				airbrake = 0f;
			}
			InputManager.ActiveInputManager.Airbrake = airbrake;
		}
	}
}
