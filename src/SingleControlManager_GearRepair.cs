using UnityEngine;

/// <summary>
/// A repair button of the gear switch of panel 2 (GearSwitch), one for each side of the gear: a
/// click tries to repair that side (InputManager.RepairGear), which works only on the failed side.
/// </summary>
public class SingleControlManager_GearRepair : SingleControlManager
{
	public DamagesManager.GearInvolved gear;

	public void OnClick()
	{
		hideEvidence();
		InputManager.ActiveInputManager.RepairGear(gear);
	}
}
