// Stand-in for NGUI's UITweener: the base of the tweens; while enabled, each frame moves tweenFactor from 0 to 1 over duration (after delay), once, looping or ping-ponging, and has the tween kind apply it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	// True: runs on real time (Time.realtimeSinceStartup), unaffected by Time.timeScale.
	public bool ignoreTimeScale = true;

	float mFactor = 0f;
	float mDirection = 1f;
	float mDelayLeft;
	bool mStarted;
	float mLastRealTime;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	void OnEnable()
	{
		mLastRealTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float delta;
		if (ignoreTimeScale)
		{
			float now = Time.realtimeSinceStartup;
			delta = now < mLastRealTime ? 0f : now - mLastRealTime;
			mLastRealTime = now;
		}
		else delta = Time.deltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		float perSecond = duration > 0f ? 1f / duration : 1000f;
		mFactor += mDirection * perSecond * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
		}
		else Sample(mFactor, false);
	}

	// Back to the start (factor 0, or 1 when running backwards), with the delay to wait again, and applies it.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	// Applies the factor (0..1) to what the tween kind animates.
	protected abstract void OnUpdate(float factor, bool isFinished);
}
