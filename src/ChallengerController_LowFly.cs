using UnityEngine;

/// <summary>
/// Low fly: the distance flown within the time limit lower than 500 ft (152.4 m) over the ground;
/// higher is better.
/// </summary>
public class ChallengerController_LowFly : ChallengerController
{
	private const float MAXALTITUDE = 152.4f;

	private Vector3 lastPosition;

	public override void Init(ChallengerBase _challenger)
	{
		currentValue = 0f;
		base.Init(_challenger);
		lastPosition = aircraft.transform.position;
	}

	protected override void Measure()
	{
		if (isAltitudeSampled && aircraft.Stato == eAereoState.INVOLO && aircraft.Altitude < MAXALTITUDE)
		{
			currentValue += groundDistance(lastPosition, aircraft.transform.position);
		}
		lastPosition = aircraft.transform.position;
	}

	protected override void TimeOut()
	{
		Success(currentValue);
	}
}
