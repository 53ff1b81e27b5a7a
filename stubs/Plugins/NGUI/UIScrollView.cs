// Stand-in for NGUI's UIScrollView: scrolling moves its transform; ResetPosition moves it back to where it was when the view started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	bool mHasStart;
	Vector3 mStartPosition;

	void Start()
	{
		RememberStart();
	}

	void RememberStart()
	{
		if (mHasStart) return;
		mStartPosition = transform.localPosition;
		mHasStart = true;
	}

	public void ResetPosition()
	{
		RememberStart();
		transform.localPosition = mStartPosition;
	}
}
