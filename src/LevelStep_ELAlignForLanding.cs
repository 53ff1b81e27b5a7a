using UnityEngine;

/// <summary>
/// Lined up for landing on the mission runway (the ILS of Level.MissionReferencePoint, which looks
/// out along the approach): accomplished while the aircraft heads within 20 degrees of the runway
/// heading and lies within 10 degrees of the runway axis, seen from a point 1000 metres down the
/// runway, so a touchdown past the threshold still counts. Missions also poll it to send the player
/// back when the alignment is lost.
/// </summary>
public class LevelStep_ELAlignForLanding : LevelStep
{
	private const float maxHeadingError = 20f;
	private const float maxAxisAngle = 10f;
	private const float axisOriginPastThreshold = 1000f;

	public LevelStep_ELAlignForLanding(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		Transform reference = Level.ActiveLevel.MissionReferencePoint;
		Transform aircraft = Level.ActiveLevel.ActiveAircraft.transform;
		Vector3 local = reference.InverseTransformPoint(aircraft.position);
		float alongAxis = local.z + axisOriginPastThreshold;
		bool onAxis = alongAxis > 0f && Mathf.Abs(local.x) <= alongAxis * Mathf.Tan(maxAxisAngle * Mathf.Deg2Rad);
		bool onHeading = Mathf.Abs(Mathf.DeltaAngle(aircraft.eulerAngles.y, reference.eulerAngles.y + 180f)) <= maxHeadingError;
		return onAxis && onHeading;
	}
}
