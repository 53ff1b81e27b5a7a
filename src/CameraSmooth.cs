using UnityEngine;

/// <summary>
/// Follow camera of the external view (on CameraGroup): it keeps behind the target at distance and
/// height above it, catching up smoothly and looking at it. SmoothIn makes it start gently from
/// where it is, as at the start of a mission.
/// </summary>
public class CameraSmooth : MonoBehaviour
{
	public Transform Target;
	public float distance = 30f;
	public float height = 10f;

	// Quanto in fretta recupera posizione e rotazione (per secondo).
	private const float positionDamping = 3f;
	private const float rotationDamping = 5f;
	// Secondi per arrivare all'inseguimento pieno dopo SmoothIn.
	private const float smoothInTime = 3f;

	private float smoothFactor = 1f;

	public void SmoothIn()
	{
		smoothFactor = 0f;
	}

	void LateUpdate()
	{
		if (Target == null)
		{
			return;
		}

		smoothFactor = Mathf.Clamp01(smoothFactor + Time.deltaTime / smoothInTime);

		Vector3 wantedPosition = Target.position - Target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Mathf.Clamp01(Time.deltaTime * positionDamping * smoothFactor));

		Vector3 lookDirection = Target.position - transform.position;
		if (lookDirection.sqrMagnitude > 0f)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookDirection, Vector3.up), Mathf.Clamp01(Time.deltaTime * rotationDamping));
		}
	}
}
