using UnityEngine;

/// <summary>
/// Holds an OnlyCarrierEnabled flag, false by default; OnEnable does nothing.
/// </summary>
public class FreeFlightBox : MonoBehaviour {

	public bool OnlyCarrierEnabled = false;
	
	void OnEnable() {
		
	}
}
