using UnityEngine;

/// <summary>
/// The throttle lever of panels 0 and 2 (Throttle). A drag up or down moves it, half the screen's
/// height from idle to full power (InputManager.Potenza); pulled on past idle it works the reversers
/// (InputManager.Inversori) as far again and, on the ground where the aircraft takes them, gives
/// the engines' power as far as it is pulled, the reverse thrust; in flight, or with the reversers
/// failed, the power stays at idle. While held it keeps the reversers where it put them, which the
/// keyboard's throttle binding lets drain away in flight; released, it leaves them to that binding.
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
		float lever = (reverse > 0f ? -reverse : InputManager.ActiveInputManager.Potenza) + delta.y / Screen.height * TravelPerScreen;
		reverse = Mathf.Clamp01(-lever);
		InputManager.ActiveInputManager.Potenza = reverse > 0f ? ReversePower() : Mathf.Clamp01(lever);
		InputManager.ActiveInputManager.Inversori = reverse;
	}

	void Update()
	{
		if (held && reverse > 0f)
		{
			InputManager.ActiveInputManager.Inversori = reverse;
			InputManager.ActiveInputManager.Potenza = ReversePower();
		}
	}

	private float ReversePower()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		return aircraft.canUseInversor() && !aircraft.damageManager.inversor.isCurrentyDamaged ? reverse : 0f;
	}
}
