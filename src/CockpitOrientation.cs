using UnityEngine;

/// <summary>
/// Steadies the cockpit view against the device tilt: with tilt controls the device is turned like
/// a wheel to bank, so this object is rolled by the same angle (InputManager.YawNoSens) and the
/// cockpit stays level with the real horizon instead of turning with the screen. It follows the
/// tilt smoothly; OnEnable, which Level also calls on each switch to the cockpit view, snaps it.
/// With keyboard controls it keeps its own rotation.
/// </summary>
public class CockpitOrientation : MonoBehaviour
{
	public float followSpeed = 5f;
	private Vector3 baseAngles;

	void Awake()
	{
		baseAngles = transform.localEulerAngles;
	}

	public void OnEnable()
	{
		transform.localEulerAngles = new Vector3(baseAngles.x, baseAngles.y, targetRoll());
	}

	void Update()
	{
		float roll = Mathf.LerpAngle(transform.localEulerAngles.z, targetRoll(), Time.deltaTime * followSpeed);
		transform.localEulerAngles = new Vector3(baseAngles.x, baseAngles.y, roll);
	}

	private float targetRoll()
	{
		if (Master.InputKeyboard)
		{
			return baseAngles.z;
		}
		return baseAngles.z + InputManager.ActiveInputManager.YawNoSens;
	}
}
