/// <summary>
/// Fast time takeoff: the time from the start until the aircraft, having left the ground, is 35 ft
/// over it (TAKEOFFHEIGHT); lower is better.
/// </summary>
public class ChallengerController_FastTimeTakeoff : ChallengerController
{
	private bool hasBeenOnGround;

	protected override void Measure()
	{
		currentValue = elapsedTime;
		if (isOnGround)
		{
			hasBeenOnGround = true;
		}
		else if (hasBeenOnGround && aircraft.Stato == eAereoState.INVOLO && aircraft.Altitude > TAKEOFFHEIGHT)
		{
			Success(elapsedTime);
		}
	}
}
