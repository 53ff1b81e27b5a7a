/// <summary>
/// Takeoff and landing: the time from the start until the aircraft, having taken off, stands
/// still on the ground again; lower is better.
/// </summary>
public class ChallengerController_TakeOffAndLanding : ChallengerController
{
	private bool hasBeenOnGround;
	private bool tookOff;

	protected override void Measure()
	{
		currentValue = elapsedTime;
		if (isOnGround)
		{
			hasBeenOnGround = true;
			if (tookOff && isStopped)
			{
				Success(elapsedTime);
			}
		}
		else if (hasBeenOnGround && aircraft.Stato == eAereoState.INVOLO)
		{
			tookOff = true;
		}
	}
}
