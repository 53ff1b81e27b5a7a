using UnityEngine;

/// <summary>
/// Landing competition: a fly path ("Scene/FlyPathLandingCompetition") down to a landing on the
/// target cylinder ("Scene/TargetCylinder"). The first touchdown adds up to LANDINGPOINTS, 10 fewer
/// for each metre from the target; the total counts once the aircraft stands still.
/// </summary>
public class ChallengerController_LandingCompetition : ChallengerController_FlyPath
{
	private const float LANDINGPOINTS = 5000f;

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
			float distance = groundDistance(aircraft.transform.position, target.position);
			addPoint((int)Mathf.Clamp(LANDINGPOINTS - distance * 10f, 0f, LANDINGPOINTS));
		}
		base.Measure();
	}
}
