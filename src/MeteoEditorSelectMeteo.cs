using UnityEngine;

/// <summary>
/// Forwards a click to the meteo editor with this button's fixed meteoIndex.
/// </summary>
public class MeteoEditorSelectMeteo : MonoBehaviour {
	
	public InGameMeteoEditor MeteoEditor;
	public int meteoIndex;
	
	public void OnClick() {
		MeteoEditor.SelectMeteoIndex(meteoIndex);
	}
	
	
}
