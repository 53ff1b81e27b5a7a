using UnityEngine;

/// <summary>
/// A control that slides out of sight and back: while isHide is set it moves its object by
/// hiddenOffset from the place it woke at, and back when isHide is cleared, taking moveTime
/// seconds. When it arrives it sends "Hided" or "Showed" to its object (AirportPopUp fills itself
/// in between). isMoving holds from the change of isHide until the arrival.
/// </summary>
public class SingleControlManager_Hider : SingleControlManager
{
	public bool isHide;

	public Vector3 hiddenOffset = new Vector3(0f, -400f, 0f);

	public float moveTime = 0.25f;

	private Vector3 shownPosition;
	private bool placedHidden;
	private bool moving;

	public bool isMoving
	{
		get { return moving || isHide != placedHidden; }
	}

	void Awake()
	{
		// It starts in the place its isHide asks for, without moving.
		shownPosition = transform.localPosition;
		placedHidden = isHide;
		transform.localPosition = isHide ? shownPosition + hiddenOffset : shownPosition;
	}

	void Update()
	{
		if (isHide != placedHidden)
		{
			placedHidden = isHide;
			moving = true;
		}
		if (!moving)
		{
			return;
		}
		Vector3 target = isHide ? shownPosition + hiddenOffset : shownPosition;
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, hiddenOffset.magnitude / moveTime * Time.deltaTime);
		if (transform.localPosition == target)
		{
			moving = false;
			SendMessage(isHide ? "Hided" : "Showed", SendMessageOptions.DontRequireReceiver);
		}
	}
}
