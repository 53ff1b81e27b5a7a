/*
 * Declares shared types: the background music states, the per-scenario campaign data, and the
 * easing kinds ordered from step to quintic.
 */
using UnityEngine;

public enum BackgroundMusicManagerState
{
	FadeIn,
	FadeToMute,
	Muted,
	FadeToOtherClip,
	Playing,
	FadeToStop,
	Stopped
}

public struct CampaignInformation
{
	public string scenarioID;
	public string scenarioTitle;
	public int scenarioIndex;
	public bool hasMission;
	public int lastChallengeIndex;
	public int challengerStartTab;
}

public enum EasingType
{
	Step,
	Linear,
	Sine,
	Quadratic,
	Cubic,
	Quartic,
	Quintic
}
