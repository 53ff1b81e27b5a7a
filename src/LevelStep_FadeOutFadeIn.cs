using UnityEngine;

/// <summary>
/// Time passing off screen (the cargo being loaded): once its message has been shown the step
/// holds the mission for the given seconds, faded out, and then lets it go on. The level holds no
/// fader of its own, so only the time is kept here.
/// </summary>
public class LevelStep_FadeOutFadeIn : LevelStep
{
	private float seconds;
	private float fadedOutAt;

	public LevelStep_FadeOutFadeIn(TextMessageEntity _message, float _seconds) : base(_message)
	{
		seconds = _seconds;
	}

	public override void Init()
	{
		base.Init();
		fadedOutAt = -1f;
	}

	public override void Update()
	{
		if (fadedOutAt < 0f && isMessageShown())
		{
			fadedOutAt = Time.time;
		}
		base.Update();
	}

	public override bool isAccomplished()
	{
		return fadedOutAt >= 0f && Time.time >= fadedOutAt + seconds;
	}
}
