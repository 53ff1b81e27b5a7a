using UnityEngine;

/// <summary>
/// Turns rotation gestures into wind direction. It rotates a pivot, reports the resulting angle to
/// the editor, and on enable sets the pivot from the level's current direction.
/// </summary>
public class MeteoEditorWindRotor : MonoBehaviour {
	
	public Transform pivot;
	public InGameMeteoEditor editor;
	
	void OnEnable() {
		if ( Level.ActiveLevel ) {
			pivot.localEulerAngles = Vector3.back * ( 180 + Level.ActiveLevel.WindWorldDirection );
		}
	}
	
	void OnRotate(float angle) {
		if ( editor.currentMode != InGameMeteoEditor.Mode.WindDirection ) {
			OnClick();
		}
		pivot.localEulerAngles +=  Vector3.back * angle;
		// Reports 180 minus the pivot's z angle, which Unity returns within 0..360.
		editor.WindDirectionChange(180 - pivot.localEulerAngles.z);
		
	}
	
	void OnClick() {
		editor.ViewWindDirectionInterface();
	}
}
