/*
 * Keeps the ocean under the active aircraft, following its horizontal position and rising one
 * hundredth of its altitude above the starting height.
 */
using UnityEngine;

public class OceanMove : MonoBehaviour {

    private float StartPos;

	// Use this for initialization
	void Start () {

        StartPos =  this.transform.position.y;

	}
	
	// Update is called once per frame
	void Update () {

        // Movement freezes while the game is paused, unless a replay is running.
        if (Master.Paused == true && !Master.Replay)
        {
            return;
        }
        this.transform.position = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x, StartPos + (Level.ActiveLevel.ActiveAircraft.transform.position.y / 100f), Level.ActiveLevel.ActiveAircraft.transform.position.z);
    }
}
