/// <summary>
/// Fast land: the time from the start to standing still on the ground; lower is better.
/// </summary>
public class ChallengerController_FastLand : ChallengerController
{
	protected override void Measure()
	{
		currentValue = elapsedTime;
		if (isStopped)
		{
			Success(elapsedTime);
		}
	}
}
