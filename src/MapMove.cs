using UnityEngine;

/// <summary>
/// Moves the world map under its camera: a drag (mouse or finger) slides the map plane Map1 with
/// the pointer and the scroll wheel zooms the camera, from minZoom out to the whole map's height.
/// The map wraps round at the date line: Map1 is kept within half a map width (two lossyScale.x)
/// of the camera, and what lies beyond it is drawn again one map width away.
/// </summary>
public class MapMove : MonoBehaviour
{
	public Transform Map1;
	public Camera RefCamera;
	public float minZoom = 0.02f;

	private Vector3 lastPointer;
	private bool dragging;

	void Update()
	{
		if (Input.GetMouseButton(0))
		{
			if (dragging)
			{
				// The screen's height is two orthographicSize of the map.
				Move((Input.mousePosition - lastPointer) * (2f * RefCamera.orthographicSize / Screen.height));
			}
			lastPointer = Input.mousePosition;
			dragging = true;
		}
		else
		{
			dragging = false;
		}

		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if (scroll != 0f)
		{
			RefCamera.orthographicSize = Mathf.Clamp(RefCamera.orthographicSize * (1f - scroll), minZoom, Map1.lossyScale.y);
		}
	}

	/// <summary>
	/// Slides the map by delta world units.
	/// </summary>
	public void Move(Vector3 delta)
	{
		Map1.position += new Vector3(delta.x, delta.y, 0f);
		Wrap();
	}

	/// <summary>
	/// Puts the point of the map at relativePosition (MapManager.CalculateRelativePosition) under the
	/// camera's centre.
	/// </summary>
	public void CenterOn(Vector3 relativePosition)
	{
		Vector3 center = RefCamera.transform.position;
		Map1.position = new Vector3(center.x - relativePosition.x, center.y - relativePosition.y, Map1.position.z);
		Wrap();
	}

	private void Wrap()
	{
		float width = 2f * Map1.lossyScale.x;
		float offset = Map1.position.x - RefCamera.transform.position.x;
		if (Mathf.Abs(offset) > width / 2f)
		{
			Map1.position -= Vector3.right * width * Mathf.Round(offset / width);
		}
	}
}
