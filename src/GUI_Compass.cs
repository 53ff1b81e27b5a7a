/*
 * Each frame turns the card to pole heading minus aircraft yaw plus offset, with the direction set
 * by verso and 360 added.
 */
using UnityEngine;
public class GUI_Compass : MonoBehaviour {
	public float offset;
	public float verso = -1;
	void Start () {	}
	void Update () {
		transform.localEulerAngles = new Vector3(1,1,360+verso*(RW_WorldManager.instance.PoleHeading - StateManager.ActiveStateManager.AircraftEulerAngles.y + offset));
	}
}
