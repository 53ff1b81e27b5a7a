using UnityEngine;

/// <summary>
/// Turns rotation gestures into time changes by rotating the dial and moving the sky clock forward
/// or back, then redrawing the editor.
/// </summary>
public class TimeEditorRotor : MonoBehaviour {
	
	public InGameTimeEditor editor;
	
	private float accelerator;
	private float lastAcceleration;
	
	void OnRotate(float angle) {
		if ( Time.time - lastAcceleration < 0.25f ) {
			// Turns that come within 0.25 seconds of the previous one add deltaTime * 5, about 8%
			// at 60 fps.
			accelerator = Time.deltaTime * 5;
		} else {  
		    accelerator = 0;
		}
		lastAcceleration = Time.time;
		
		transform.Rotate(Vector3.back * angle);
		// Each 6 degrees of rotation is one minute; 360 degrees moves the clock one hour.
		float ammount = ((angle * ( 1 + accelerator)) / 360f) * 60f;
		TOD_Sky.Instance.Cycle.DateTime = TOD_Sky.Instance.Cycle.DateTime.AddMinutes(ammount);
		
		
		editor.TimeChanged();
	}
}
