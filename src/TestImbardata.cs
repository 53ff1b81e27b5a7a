using UnityEngine;

/// <summary>
/// After two seconds deactivates the active aircraft once, then disables itself.
/// </summary>
public class TestImbardata : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > 2)
		{
			GameObject go = Level.ActiveLevel.ActiveAircraft.gameObject;
			go.SetActive(false);
			enabled = false;
		}
	}
}
