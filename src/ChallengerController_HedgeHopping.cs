using UnityEngine;

/// <summary>
/// Hedge hopping: how high the aircraft is over the hedge that the level places across the runway
/// ("HedgeHopping/HedgeHopping{subType}") when it passes over it; lower is better. The hedge's
/// forward runs along the runway, so the aircraft passes it where its side of the hedge changes.
/// </summary>
public class ChallengerController_HedgeHopping : ChallengerController
{
	private Transform hedge;
	private float lastSide;

	public override void Init(ChallengerBase _challenger)
	{
		base.Init(_challenger);
		hedge = GameObject.Find("HedgeHopping" + challenger.subType + "(Clone)").transform;
		lastSide = side();
	}

	protected override void Measure()
	{
		currentValue = aircraft.transform.position.y - hedge.position.y;
		float currentSide = side();
		if (Mathf.Sign(currentSide) != Mathf.Sign(lastSide))
		{
			Success(currentValue);
		}
		lastSide = currentSide;
	}

	private float side()
	{
		return hedge.InverseTransformPoint(aircraft.transform.position).z;
	}
}
