/*
 * Shows the sprite only when a state manager exists and ILS is available, rotating it by aircraft
 * yaw minus the navigation orientation's Y; alpha is set only when it changes.
 */
using UnityEngine;

public class GUI_Compass_Target_Heading : MonoBehaviour {

	UISprite sprite;
	void Awake(){
		sprite = GetComponent<UISprite>();
	}
	void FixedUpdate () {
		if (StateManager.ActiveStateManager != null && RW_NavigationManager.instance.NavigationState.isILSAvailable){
			if (sprite.alpha != 1) sprite.alpha = 1;
			float angle = StateManager.ActiveStateManager.AircraftEulerAngles.y - RW_NavigationManager.instance.NavigationState.Orientation.y;
			transform.localEulerAngles = new Vector3(0,0, angle);
		}else{
			if (sprite.alpha != 0) sprite.alpha = 0;
		}
	}
}
