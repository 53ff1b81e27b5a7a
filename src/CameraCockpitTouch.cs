using UnityEngine;

/// <summary>
/// Touch look-around of the cockpit camera (on innercockpitcamera): a drag that starts inside
/// rectBoundingBox or rectBoundingBox1 turns the camera from its rest orientation, within limits.
/// </summary>
public class CameraCockpitTouch : MonoBehaviour
{
	public bool InteractionEnabled = true;
	public Rect rectBoundingBox;
	public Rect rectBoundingBox1;

	// Gradi massimi a destra/sinistra e su/giu' rispetto alla posizione di riposo.
	private const float maxYaw = 120f;
	private const float maxPitch = 60f;

	private Quaternion restRotation;
	private float yaw = 0f;
	private float pitch = 0f;

	private bool dragging = false;
	private int fingerId = -1;
	private Vector2 lastPosition;

	void Awake()
	{
		restRotation = transform.localRotation;
	}

	void LateUpdate()
	{
		if (!InteractionEnabled)
		{
			dragging = false;
			return;
		}

		if (Master.InputKeyboard)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			if (Input.GetMouseButtonDown(0) && (rectBoundingBox.Contains(mouse) || rectBoundingBox1.Contains(mouse)))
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
				Look(mouse - lastPosition);
				lastPosition = mouse;
			}
			return;
		}

		if (Input.touchCount == 0)
		{
			dragging = false;
			return;
		}

		Touch touch = Input.touches[0];
		switch (touch.phase)
		{
			case TouchPhase.Began:
				if (rectBoundingBox.Contains(touch.position) || rectBoundingBox1.Contains(touch.position))
				{
					dragging = true;
					fingerId = touch.fingerId;
					lastPosition = touch.position;
				}
				break;
			case TouchPhase.Moved:
				if (dragging && touch.fingerId == fingerId)
				{
					Look(touch.position - lastPosition);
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

	// Un trascinamento su tutta la larghezza dello schermo gira di 180 gradi.
	private void Look(Vector2 delta)
	{
		yaw = Mathf.Clamp(yaw - delta.x / Screen.width * 180f, -maxYaw, maxYaw);
		pitch = Mathf.Clamp(pitch + delta.y / Screen.height * 90f, -maxPitch, maxPitch);
		transform.localRotation = restRotation * Quaternion.Euler(new Vector3(pitch, yaw, 0f));
	}
}
