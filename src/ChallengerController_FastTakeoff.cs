using UnityEngine;

/// <summary>
/// Fast takeoff: the distance on the ground from the start to where the aircraft, having left the
/// ground, is 35 ft over it (TAKEOFFHEIGHT); lower is better.
/// </summary>
public class ChallengerController_FastTakeoff : ChallengerController
{
	private Vector3 startPoint;
	private bool hasBeenOnGround;

	public override void Init(ChallengerBase _challenger)
	{
		base.Init(_challenger);
		startPoint = aircraft.transform.position;
	}

	protected override void Measure()
	{
		currentValue = groundDistance(startPoint, aircraft.transform.position);
		if (isOnGround)
		{
			hasBeenOnGround = true;
		}
		else if (hasBeenOnGround && aircraft.Stato == eAereoState.INVOLO && aircraft.Altitude > TAKEOFFHEIGHT)
		{
			Success(currentValue);
		}
	}
}
