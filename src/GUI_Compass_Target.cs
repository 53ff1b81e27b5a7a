/*
 * Each physics step sets the marker to aircraft yaw minus the navigation heading, wrapped to
 * 0–360. It publishes that raw value in EffectiveAngle for the static checks, and pins the marker
 * to the nearer limit inside the hidden window.
 */
using UnityEngine;

public class GUI_Compass_Target : MonoBehaviour {
	public UISprite PointTo;
	[HideInInspector]
	public float TargetAngle;
	public float compassLimitLow = 65;
	public float compassLimitHigh=295;
	public static float EffectiveAngle = 0;
	public static bool hasCorrectHeading()
	{
		// Uses the fixed values 65 and 295, not the instance limits.
		return !(EffectiveAngle < 295 && EffectiveAngle > 65);
	}
	public static bool hasCorrectHeadingToEscape()
	{
		// True when the target lies between 155 and 205 degrees.
		return EffectiveAngle > 155 && EffectiveAngle < 205;
	}
	void FixedUpdate () {
		if (StateManager.ActiveStateManager != null){
			if (Level.ActiveLevel.ActiveAircraft.damageManager.radar.isCurrentyDamaged){
				gameObject.SetActive(false);
			}
			TargetAngle =	Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y -RW_NavigationManager.instance.NavigationState.Heading;
			
			if (TargetAngle < 0 )
			{
				TargetAngle += 360;
			}
			if (TargetAngle > 360)
			{
				TargetAngle -= 360f;
			}
			EffectiveAngle = TargetAngle;
			// For example, 100 pins to 65 and 200 pins to 295.
			if (TargetAngle < compassLimitHigh && TargetAngle > compassLimitLow)
			{
				if (TargetAngle > 180)
				{
					TargetAngle = compassLimitHigh; // verso mistral
				}else
				{
					TargetAngle = compassLimitLow;					
				}
			}
			transform.localEulerAngles = new Vector3(0,0,TargetAngle);
		}
	}
}
