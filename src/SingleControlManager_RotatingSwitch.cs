using UnityEngine;

/// <summary>
/// The navigation target selector: a two-position rotating switch between the mission target and
/// the target the player chose on the map (StateManager.SwitchMissionCustom). Each click turns it to
/// the other position; its knob always shows the target selected, whoever changed it.
/// </summary>
public class SingleControlManager_RotatingSwitch : SingleControlManager
{
	public Transform knob;
	public float missionAngle = -45f;
	public float customAngle = 45f;

	public void OnClick()
	{
		hideEvidence();
		StateManager.ActiveStateManager.SwitchMissionCustom();
	}

	void Update()
	{
		float angle = StateManager.ActiveStateManager.missionTargetSelected ? missionAngle : customAngle;
		knob.localEulerAngles = Vector3.back * angle;
	}
}
