/// <summary>
/// Slalom: the time from the start until the aircraft has passed every gate in order; lower is
/// better. The gates (SlalomPathCollider) report each pass to instance; they count from 1, as
/// PathRecorder numbers them, and the next one blinks. Passing a gate further on than the next
/// one means a gate was missed, which fails the challenge.
/// </summary>
public class ChallengerController_Slalom : ChallengerController
{
	public static ChallengerController_Slalom instance;

	/// <summary>
	/// Index of the gate to pass next.
	/// </summary>
	public int nextRectIndex = 1;

	public override void Init(ChallengerBase _challenger)
	{
		base.Init(_challenger);
		instance = this;
	}

	public void notifyPass(int index, int total)
	{
		if (isOver || index < nextRectIndex)
		{
			return;
		}
		if (index > nextRectIndex)
		{
			Fail("challenge_fail_slalom");
			return;
		}
		nextRectIndex++;
		if (index == total)
		{
			Success(elapsedTime);
		}
	}

	protected override void Measure()
	{
		currentValue = elapsedTime;
	}
}
