/// <summary>
/// Close call: the lowest height over the ground (Altitude) flown within the time limit without
/// touching it; lower is better. Touching the ground fails the challenge as a collision.
/// </summary>
public class ChallengerController_CloseCall : ChallengerController
{
	protected override void Measure()
	{
		if (aircraft.Stato != eAereoState.INVOLO)
		{
			Fail("challenge_fail_collision");
			return;
		}
		if (isAltitudeSampled && (currentValue == -1 || aircraft.Altitude < currentValue))
		{
			currentValue = aircraft.Altitude;
		}
	}

	protected override void TimeOut()
	{
		Success(currentValue);
	}
}
