using UnityEngine;

/// <summary>
/// Lit while flaps are moving.
/// </summary>
public class GUI_Alarm_FlapMoving : GUI_Alarm_Base { // Only If widget <= 4 && target fps < 40 use this ! Opposite is allow
	protected override bool isInAlarm ()
	{
		return Level.ActiveLevel.ActiveAircraft.flapsIsMoving;
	}
}
