using UnityEngine;

public class TestPList : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Path is relative to the project folder, so this works only where that file exists.
		PListManager pmanager = new PListManager("Assets/testinfo.plist");
		Debug.Log(pmanager["ContentVersion"]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
