using UnityEngine;

/// <summary>
/// Turns rotation gestures into wind force. It keeps an angle of 0..360 that fills the sprite and
/// is sent to the editor as a 0..1 fraction; the first turn in another mode switches the editor to
/// wind-force mode.
/// </summary>
public class MeteoEditorWindForceRotor : MonoBehaviour {
	
	public UISprite sprite;
	public InGameMeteoEditor editor;
	
	private float amount;
	
	void OnEnable() {
		if ( Level.ActiveLevel ) {
			// Force 15 maps to 180 degrees and a half-filled sprite.
			amount = (Level.ActiveLevel.WindForce / 30.0f) * 360;
			sprite.fillAmount = Level.ActiveLevel.WindForce / 30.0f;
		}
	}
	
	void OnRotate(float angle) {
		if ( editor.currentMode != InGameMeteoEditor.Mode.WindForce ) {
			OnClick();
		}
		// Clamped to 0..360, so the editor receives 0..1 and force stays within 0..30.
		amount = Mathf.Clamp(amount + angle, 0, 360);
		
		sprite.fillAmount = amount / 360.0f;
		editor.WindForceChange(amount / 360.0f);
	}
	
	void OnClick() {
		editor.ViewWindForceInterface();
	}
}
