/*
 * Copies leaderWheel's local rotation onto this transform at Start and on every frame.
 */
using UnityEngine;

public class WheelClone : MonoBehaviour
{
	public GameObject leaderWheel;

	void Start () 
	{
		transform.localRotation = leaderWheel.transform.localRotation;
	}
	
	void Update () 
	{
		transform.localRotation = leaderWheel.transform.localRotation;
	}
}
