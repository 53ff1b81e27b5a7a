using UnityEngine;

/// <summary>
/// Planing: the distance glided, engines off, until the aircraft touches the ground or the water,
/// or the time limit is over; higher is better.
/// </summary>
public class ChallengerController_Planing : ChallengerController
{
	private Vector3 lastPosition;

	public override void Init(ChallengerBase _challenger)
	{
		currentValue = 0f;
		base.Init(_challenger);
		lastPosition = aircraft.transform.position;
	}

	protected override void Measure()
	{
		if (aircraft.Stato != eAereoState.INVOLO)
		{
			Success(currentValue);
			return;
		}
		currentValue += groundDistance(lastPosition, aircraft.transform.position);
		lastPosition = aircraft.transform.position;
	}

	protected override void TimeOut()
	{
		Success(currentValue);
	}
}
