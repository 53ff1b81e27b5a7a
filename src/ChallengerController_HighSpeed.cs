/// <summary>
/// Fast speed: the greatest speed (Velocita, m/s) reached within the time limit; higher is better.
/// </summary>
public class ChallengerController_HighSpeed : ChallengerController
{
	protected override void Measure()
	{
		if (aircraft.Velocita > currentValue)
		{
			currentValue = aircraft.Velocita;
		}
	}

	protected override void TimeOut()
	{
		Success(currentValue);
	}
}
