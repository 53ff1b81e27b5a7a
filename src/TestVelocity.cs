using UnityEngine;

/// <summary>
/// Puts the rigidbodies to sleep and then sets the same initial velocity on this body and all
/// children.
/// </summary>
public class TestVelocity : MonoBehaviour {
	public Vector3 velocity;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody>().Sleep();
		GetComponent<Rigidbody>().velocity = velocity;
		foreach (Rigidbody rigidbody in transform.GetComponentsInChildren<Rigidbody>()) {
			rigidbody.Sleep();
			rigidbody.velocity = velocity;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
