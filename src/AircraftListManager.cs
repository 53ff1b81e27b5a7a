using UnityEngine;

/// <summary>
/// Builds the aircraft list on Start by adding one prefab item per aircraft, passing over the whole
/// dictionary three times, and hands item clicks on to the slider.
/// </summary>
public class AircraftListManager : MonoBehaviour {
	
	public SlideAircraft slideAircraft;
	public GameObject prefab;
	public float offset = -150f;
	public float v_offset = 10f;

	// Use this for initialization
	void Start () {
		
		int l = AircraftsData.Aircraft.Count;
		for (int j = 0; j < 3; j++) {
			foreach(System.Collections.Generic.KeyValuePair<string,AircraftsData.AircraftData>  pair in AircraftsData.Aircraft) {
				GameObject g = NGUITools.AddChild(gameObject, prefab);
				// l counts down from Count, so x runs 0, -offset, -2*offset and so on; with the
				// default offset of -150 and 4 aircraft, the 12 items sit at x = 0, 150, ...,
				// 1650.
				g.transform.localPosition = new Vector3 ( ( l - AircraftsData.Aircraft.Count ) * offset, v_offset, 0f) ;
				g.GetComponent<AircraftListItem>().Load(pair.Value);
				g.transform.parent = this.transform;
				l--;
			}
		}
	}
	
	public void refreshSlideAircraft() {
		slideAircraft.ReloadLoadAircraft();
	}
	
}
