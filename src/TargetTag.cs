using UnityEngine;

/// <summary>
/// Names a landing place (an airport, a carrier deck...). On touchdown the aircraft walks up the
/// parents of the touched collider and takes the first TargetTag's Name as AtterratoIn.
/// </summary>
public class TargetTag : MonoBehaviour
{
	public string Name;
}
