using UnityEngine;

/// <summary>
/// Shorter land: the ground run from the first touchdown to standing still; lower is better.
/// </summary>
public class ChallengerController_ShoterLand : ChallengerController
{
	private Vector3 touchdownPoint;
	private bool touched;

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
		if (isStopped)
		{
			Success(currentValue);
		}
	}
}
