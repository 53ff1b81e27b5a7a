using UnityEngine;

/// <summary>
/// Mirrors the alarm manager's global alarm state.
/// </summary>
public class GUI_Alarm_Manager_Led : GUI_Alarm_Base { // Only If widget <= 4 && target fps < 40 use this ! Opposite is allow
	protected override bool isInAlarm ()
	{
		return GUI_Alarm_Manager.instance.isAlarmOn;
	}
}
