using UnityEngine;

public class WheelTest : MonoBehaviour {

	public Transform centerOfMass;
	public WheelCollider[] wcs;
	public float force = 100;

	// Use this for initialization
	void Start ()
	{
		GetComponent<Rigidbody>().centerOfMass = centerOfMass.transform.localPosition;
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		// Acceleration ignores mass, adding one unit per second squared forward every physics
		// step.
		GetComponent<Rigidbody>().AddForce(this.transform.forward,ForceMode.Acceleration);
		foreach (WheelCollider wc in wcs) {
			wc.motorTorque = 10000;
		}
	}
}
