using UnityEngine;

/// <summary>
/// Hit point: the distance on the ground from the first touchdown to the target cylinder that the
/// level places on the runway ("Scene/TargetCylinder"); lower is better. The result counts once
/// the aircraft stands still.
/// </summary>
public class ChallengerController_HitPoint : ChallengerController
{
	private Transform target;
	private bool touched;

	public override void Init(ChallengerBase _challenger)
	{
		base.Init(_challenger);
		target = GameObject.Find("TargetCylinder(Clone)").transform;
	}

	protected override void Measure()
	{
		if (!touched && isOnGround)
		{
			touched = true;
			currentValue = groundDistance(aircraft.transform.position, target.position);
		}
		if (touched && isStopped)
		{
			Success(currentValue);
		}
	}
}
