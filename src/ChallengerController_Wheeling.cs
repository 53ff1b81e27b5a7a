using UnityEngine;

/// <summary>
/// Wheeling: after the touchdown, the ground run on the main wheels with the nose wheel kept off
/// the ground; higher is better. It ends when the nose wheel touches or the aircraft stands still.
/// </summary>
public class ChallengerController_Wheeling : ChallengerController
{
	private WheelCollider frontWheel;
	private Vector3 touchdownPoint;
	private bool touched;

	public override void Init(ChallengerBase _challenger)
	{
		base.Init(_challenger);
		frontWheel = aircraft.goWheelFront.GetComponent<WheelCollider>();
	}

	protected override void Measure()
	{
		if (!touched)
		{
			if (!isOnGround)
			{
				return;
			}
			touched = true;
			touchdownPoint = aircraft.transform.position;
		}
		currentValue = groundDistance(touchdownPoint, aircraft.transform.position);
		WheelHit hit;
		if (frontWheel.GetGroundHit(out hit) || isStopped)
		{
			Success(currentValue);
		}
	}
}
