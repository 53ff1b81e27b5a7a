using UnityEngine;

/// <summary>
/// Setting the autopilot's heading knob to the course of the navigation target: accomplished while
/// the heading target is within 5 degrees of the bearing the navigation manager gives.
/// </summary>
public class LevelStep_Autopilot_HDG : LevelStep
{
	private const float maxHeadingError = 5f;

	public LevelStep_Autopilot_HDG(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		float target = Level.ActiveLevel.ActiveAircraft.AutoPilot.hdgTarget;
		return Mathf.Abs(Mathf.DeltaAngle(target, RW_NavigationManager.instance.NavigationState.Heading)) <= maxHeadingError;
	}
}
