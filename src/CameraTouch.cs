using UnityEngine;

/// <summary>
/// Touch control of the external view (on CameraGroup, next to CameraSmooth): a drag that starts
/// inside rectBoundingBox turns the main camera around the followed aircraft, a two-finger pinch
/// moves it nearer or farther. Pan angles are in radians (x around, y up), zoom is the change of
/// distance (-0.5 is half way to the aircraft). ForcePanAndZoom moves the view to ForcedPanAngle
/// and ForcedZoom instead, ignoring the player.
/// </summary>
public class CameraTouch : MonoBehaviour
{
	public bool InteractionEnabled = true;
	public Rect rectBoundingBox;

	public bool ForcePanAndZoom = false;
	public Vector2 ForcedPanAngle;
	public float ForcedZoom;

	// Limiti dell'utente: sotto/sopra l'aereo e distanza.
	private const float minPanY = -1.5f;
	private const float maxPanY = 1.5f;
	private const float minZoom = -0.8f;
	private const float maxZoom = 2f;
	// Velocita' con cui si porta alla vista forzata (per secondo).
	private const float forcedSpeed = 2f;

	private Vector2 panAngle = Vector2.zero;
	private float zoom = 0f;

	private bool dragging = false;
	private int fingerId = -1;
	private Vector2 lastPosition;
	private float lastPinchDistance = 0f;

	private CameraSmooth cameraSmooth;

	void Awake()
	{
		cameraSmooth = GetComponent<CameraSmooth>();
	}

	public void Reset()
	{
		panAngle = Vector2.zero;
		zoom = 0f;
		dragging = false;
		fingerId = -1;
		lastPinchDistance = 0f;
	}

	void LateUpdate()
	{
		if (ForcePanAndZoom)
		{
			float t = Mathf.Clamp01(Time.deltaTime * forcedSpeed);
			panAngle = new Vector2(Mathf.Lerp(panAngle.x, ForcedPanAngle.x, t), Mathf.Lerp(panAngle.y, ForcedPanAngle.y, t));
			zoom = Mathf.Lerp(zoom, ForcedZoom, t);
			dragging = false;
		}
		else if (InteractionEnabled)
		{
			ReadInput();
		}
		else
		{
			dragging = false;
		}

		ApplyToCamera();
	}

	private void ReadInput()
	{
		if (Master.InputKeyboard)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			if (Input.GetMouseButtonDown(0) && rectBoundingBox.Contains(mouse))
			{
				dragging = true;
				lastPosition = mouse;
			}
			if (Input.GetMouseButtonUp(0))
			{
				dragging = false;
			}
			if (dragging)
			{
				Pan(mouse - lastPosition);
				lastPosition = mouse;
			}
			return;
		}

		if (Input.touchCount > 1)
		{
			// Due dita: pinch per lo zoom.
			Touch[] touches = Input.touches;
			Vector2 between = touches[0].position - touches[1].position;
			float pinchDistance = Mathf.Sqrt(between.x * between.x + between.y * between.y);
			if (lastPinchDistance > 0f && pinchDistance > 0f)
			{
				zoom = Mathf.Clamp((1f + zoom) * lastPinchDistance / pinchDistance - 1f, minZoom, maxZoom);
			}
			lastPinchDistance = pinchDistance;
			dragging = false;
			return;
		}
		lastPinchDistance = 0f;

		if (Input.touchCount == 0)
		{
			dragging = false;
			return;
		}

		Touch touch = Input.touches[0];
		switch (touch.phase)
		{
			case TouchPhase.Began:
				if (rectBoundingBox.Contains(touch.position))
				{
					dragging = true;
					fingerId = touch.fingerId;
					lastPosition = touch.position;
				}
				break;
			case TouchPhase.Moved:
				if (dragging && touch.fingerId == fingerId)
				{
					Pan(touch.position - lastPosition);
					lastPosition = touch.position;
				}
				break;
			case TouchPhase.Ended:
				if (touch.fingerId == fingerId)
				{
					dragging = false;
				}
				break;
		}
	}

	// Un trascinamento su tutta la larghezza dello schermo fa mezzo giro.
	private void Pan(Vector2 delta)
	{
		panAngle = new Vector2(panAngle.x + delta.x / Screen.width * Mathf.PI,
			Mathf.Clamp(panAngle.y - delta.y / Screen.height * Mathf.PI, minPanY, maxPanY));
	}

	/// <summary>
	/// The main camera, while it sits in CameraGroup (external view), is put on the orbit around
	/// the target given by the pan angles and zoom, looking at it.
	/// </summary>
	private void ApplyToCamera()
	{
		if (cameraSmooth == null || cameraSmooth.Target == null || Level.ActiveLevel == null || Level.ActiveLevel.MainCamera == null)
		{
			return;
		}
		Transform mainCamera = Level.ActiveLevel.MainCamera.transform;
		if (mainCamera.parent != transform)
		{
			return;
		}

		Vector3 pivot = transform.InverseTransformPoint(cameraSmooth.Target.position);
		Quaternion orbit = Quaternion.Euler(new Vector3(panAngle.y * Mathf.Rad2Deg, panAngle.x * Mathf.Rad2Deg, 0f));
		Vector3 fromPivot = orbit * (-pivot) * (1f + zoom);

		mainCamera.localPosition = pivot + fromPivot;
		if (fromPivot.sqrMagnitude > 0f)
		{
			mainCamera.localRotation = Quaternion.LookRotation(-fromPivot, Vector3.up);
		}
	}
}
