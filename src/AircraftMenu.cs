using UnityEngine;

/// <summary>
/// Spins its object about the world Y axis at 30 degrees per second.
/// </summary>
public class AircraftMenu : MonoBehaviour {

	void Update () {
		transform.Rotate ( 0f, 30 * Time.deltaTime, 0f, Space.World );
	}
	
}
