using UnityEngine;

public class OnlyStandAlone : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Awake runs before Start, so keyboard-only objects are removed before any other of their
		// scripts start.
		if(!Master.InputKeyboard){
			Destroy(this.gameObject);
		}
	}
}
