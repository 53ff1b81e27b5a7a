using UnityEngine;

public class LiteControl : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Active only in the lite version.
		this.gameObject.SetActive(Master.LiteVersion);
	}
}
