/// <summary>
/// Soft land: the sink rate (m/s) at the first touchdown, as it was on the last step in the air;
/// lower is better. The result counts once the aircraft stands still.
/// </summary>
public class ChallengerController_SoftLand : ChallengerController
{
	private float sinkRate;
	private bool touched;

	protected override void Measure()
	{
		if (!touched)
		{
			if (!isOnGround)
			{
				sinkRate = -aircraft.Velocity.y;
				return;
			}
			touched = true;
			currentValue = sinkRate < 0f ? 0f : sinkRate;
		}
		if (isStopped)
		{
			Success(currentValue);
		}
	}
}
