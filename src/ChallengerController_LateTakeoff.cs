using UnityEngine;

/// <summary>
/// Late takeoff: the ground run from the start to the point where the wheels leave the ground;
/// higher is better, so the aircraft must stay on the runway as long as it can.
/// </summary>
public class ChallengerController_LateTakeoff : ChallengerController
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
		else if (hasBeenOnGround && aircraft.Stato == eAereoState.INVOLO)
		{
			Success(currentValue);
		}
	}
}
