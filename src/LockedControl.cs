/*
 * Shows the GUIText only when both lite version and ads are on, rechecked on every enable.
 */
using UnityEngine;

public class LockedControl : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		
		if(Master.LiteVersion&&Master.Ads)
		{
			this.GetComponent<GUIText>().enabled=true;
		}else
		{
			this.GetComponent<GUIText>().enabled=false;
		}
	}
}
