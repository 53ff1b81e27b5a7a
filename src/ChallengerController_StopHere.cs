/// <summary>
/// Stop here: the time from the start until the aircraft stands still with its nose inside the
/// stop zone that the level places ("Scene/StopHere{subType}", a StopZoneDetector); lower is
/// better.
/// </summary>
public class ChallengerController_StopHere : ChallengerController
{
	public override void Init(ChallengerBase _challenger)
	{
		base.Init(_challenger);
		// The detector's flags are static: the nose is in no zone yet.
		StopZoneDetector.aircraftIsInside = false;
	}

	protected override void Measure()
	{
		currentValue = elapsedTime;
		if (isStopped && StopZoneDetector.aircraftIsInside)
		{
			Success(elapsedTime);
		}
	}
}
