/// <summary>
/// High point: the greatest height over the ground (Altitude) reached within the time limit;
/// higher is better.
/// </summary>
public class ChallengerController_HighPoint : ChallengerController
{
	protected override void Measure()
	{
		if (isAltitudeSampled && aircraft.Altitude > currentValue)
		{
			currentValue = aircraft.Altitude;
		}
	}

	protected override void TimeOut()
	{
		Success(currentValue);
	}
}
