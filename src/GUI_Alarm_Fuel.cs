/*
 * Fuel alarm light: the left and right types fire when that tank's ratio falls below 0.05, and asy
 * fires when the two ratios differ by more than 0.05, as with 0.40 against 0.30.
 */
using UnityEngine;

public class GUI_Alarm_Fuel : GUI_Alarm_Base { // Only If widget <= 4 && target fps < 40 use this ! Opposite is allow
	public enum AlarmType{left, right, asy};
	public AlarmType alarmType;
	protected override bool isInAlarm ()
	{
		bool alarm = false;
		FuelManager fuelManager = Level.ActiveLevel.ActiveAircraft.fuelManager;
		if (alarmType == AlarmType.left && fuelManager.getTankRatio(FuelManager.TankPosition.Left) < 0.05f)
		{alarm = true;}
		if (alarmType == AlarmType.right && fuelManager.getTankRatio(FuelManager.TankPosition.Right) < 0.05f)
		{alarm = true;}
		if (alarmType == AlarmType.asy && Mathf.Abs(fuelManager.getTankRatio(FuelManager.TankPosition.Left) - fuelManager.getTankRatio(FuelManager.TankPosition.Right)) > 0.05f)
		{alarm = true;}
		
		return alarm;
	}
}
