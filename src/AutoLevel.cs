/*
 * Drops the object onto the ground below it twice, after 0.2 s and again 3 s later. It casts a ray
 * straight down from height 10000 over 20000 units, against only the layers in the mask.
 */
using UnityEngine;
using System.Collections;

public class AutoLevel : MonoBehaviour {

	IEnumerator Start () {
		yield return new WaitForSeconds(0.2f);
		Ray ray = new Ray(new Vector3(transform.position.x,10000,transform.position.z), Vector3.down);
		int layermask = 32768;
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 20000, layermask)){
			// The height is clamped so y never goes below 0, even when the hit point is lower.
			transform.position = new Vector3(transform.position.x, Mathf.Max(0,hit.point.y), transform.position.z);
		}
		yield return new WaitForSeconds(3f);
		ray = new Ray(new Vector3(transform.position.x,10000,transform.position.z), Vector3.down);
		if(Physics.Raycast(ray, out hit, 20000, layermask)){
			transform.position = new Vector3(transform.position.x, Mathf.Max(0,hit.point.y), transform.position.z);
		}
	}
}
