using UnityEngine;

/// <summary>
/// The throttle lever of panels 0 and 2 (Throttle). A drag up or down moves it, half the screen's
/// height from idle to full power (InputManager.Potenza); pulled on past idle, the power at idle, it
/// works the reversers (InputManager.Inversori) as far again, as the throttle-down key does on the
/// ground. While held it keeps the reversers where it put them, which the keyboard's throttle
/// binding lets drain away in flight; released, it leaves them to that binding.
/// </summary>
public class SingleControlManager_Throttle : SingleControlManager
{
	// Lever travel, from full reverse (-1) to full power (1), per screen height dragged.
	private const float TravelPerScreen = 2f;

	private bool held;
	private float reverse;

	public override void OnPress(bool pressed)
	{
		base.OnPress(pressed);
		held = pressed;
		reverse = InputManager.ActiveInputManager.Inversori;
	}

	public void OnDrag(Vector2 delta)
	{
		float lever = InputManager.ActiveInputManager.Potenza - reverse + delta.y / Screen.height * TravelPerScreen;
		InputManager.ActiveInputManager.Potenza = Mathf.Clamp01(lever);
		reverse = Mathf.Clamp01(-lever);
		InputManager.ActiveInputManager.Inversori = reverse;
	}

	void Update()
	{
		if (held && reverse > 0f)
		{
			InputManager.ActiveInputManager.Inversori = reverse;
		}
	}
}
