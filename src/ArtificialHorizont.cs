/*
 * Each physics step copies the parent's world pitch and its negated world roll into the local
 * rotation, with yaw at zero.
 */
using UnityEngine;
public class ArtificialHorizont:MonoBehaviour{

	void FixedUpdate(){
		transform.localEulerAngles = new Vector3(transform.parent.eulerAngles.x,0,-transform.parent.eulerAngles.z);
	}
}
