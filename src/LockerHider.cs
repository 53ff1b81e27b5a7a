using UnityEngine;

/// <summary>
/// Keeps its object at the height that the menu gives it (the local y) and fades its widget out
/// while isHide is set, back in when it is cleared (the lock over an aircraft not owned).
/// </summary>
public class LockerHider : MonoBehaviour {

	public float height;
	public bool isHide;

	/// <summary>
	/// Seconds of a full fade.
	/// </summary>
	public float fadeTime = 0.25f;

	private UIWidget widget;

	void Awake()
	{
		widget = GetComponent<UIWidget>();
	}

	void Update()
	{
		Vector3 position = transform.localPosition;
		position.y = height;
		transform.localPosition = position;

		widget.alpha = Mathf.MoveTowards(widget.alpha, isHide ? 0f : 1f, Time.deltaTime / fadeTime);
	}
}
