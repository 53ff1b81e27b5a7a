using UnityEngine;

/// <summary>
/// The rudder slider of panel 2 (Rudder): a drag across moves the rudder (InputManager.RudderValue,
/// -1 left to 1 right), full travel a side for half the screen's width; released, it centres again
/// at rate 2 per second, as the rudder keys do (KeyBinder).
/// </summary>
public class SingleControlManager_Rudder : SingleControlManager
{
	private const float TravelPerScreen = 2f;

	private bool held;
	private float rudder;

	public override void OnPress(bool pressed)
	{
		base.OnPress(pressed);
		held = pressed;
		rudder = InputManager.ActiveInputManager.RudderValue;
	}

	public void OnDrag(Vector2 delta)
	{
		rudder = Mathf.Clamp(rudder + delta.x / Screen.width * TravelPerScreen, -1f, 1f);
	}

	// The level releases the held controls before it hides their panel.
	void OnDisable()
	{
		OnPress(false);
	}

	void Update()
	{
		if (held || rudder != 0f)
		{
			if (!held)
			{
				rudder = Mathf.Abs(rudder) < 0.001f ? 0f : Mathf.Lerp(rudder, 0f, Time.deltaTime * 2.0f);
			}
			InputManager.ActiveInputManager.RudderValue = rudder;
		}
	}
}
