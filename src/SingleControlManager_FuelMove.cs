using UnityEngine;

/// <summary>
/// One side of the fuel-transfer control of panel 4 (MoveFuel): while held it moves fuel toward its
/// side through InputManager.moveFuelValue (value 1 from the left tank to the right one, -1 the
/// other way); released, the transfer stops.
/// </summary>
public class SingleControlManager_FuelMove : SingleControlManager
{
	public float value;

	public override void OnPress(bool pressed)
	{
		base.OnPress(pressed);
		InputManager.ActiveInputManager.moveFuelValue = pressed ? value : 0f;
	}
}
