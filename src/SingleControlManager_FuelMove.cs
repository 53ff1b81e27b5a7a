using UnityEngine;

/// <summary>
/// One side of the fuel-transfer control of panel 4 (MoveFuel): while held it moves fuel toward its
/// side through InputManager.moveFuelValue (value 1 from the left tank to the right one, -1 the
/// other way); released, the transfer stops. Held, it hides the control's hint as a press on it does.
/// </summary>
public class SingleControlManager_FuelMove : SingleControlManager
{
	public float value;

	public override void OnPress(bool pressed)
	{
		base.OnPress(pressed);
		transform.parent.GetComponent<SingleControlManager>().OnPress(pressed);
		InputManager.ActiveInputManager.moveFuelValue = pressed ? value : 0f;
	}
}
