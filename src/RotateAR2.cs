using UnityEngine;

/// <summary>
/// Orbit camera of the end of a flight (on CameraGroup): it turns slowly around the target at the
/// distance it starts from, looking at it. With no target set it orbits the active aircraft.
/// </summary>
public class RotateAR2 : MonoBehaviour
{
	public Transform target;

	// Gradi al secondo.
	private const float rotationSpeed = 10f;

	void LateUpdate()
	{
		Transform center = target;
		if (center == null && Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft != null)
		{
			center = Level.ActiveLevel.ActiveAircraft.transform;
		}
		if (center == null)
		{
			return;
		}

		Vector3 offset = Quaternion.AngleAxis(rotationSpeed * Time.deltaTime, Vector3.up) * (transform.position - center.position);
		transform.position = center.position + offset;
		transform.LookAt(center);
	}
}
