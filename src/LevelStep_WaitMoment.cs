/// <summary>
/// Waits for a moment of the mission rather than for a span: accomplished once the level has been
/// playing for the given seconds (Level.LevelTime), so that the steps of mission 0603 keep time
/// with its scripted aircraft whatever the messages before them took.
/// </summary>
public class LevelStep_WaitMoment : LevelStep
{
	private float moment;

	public LevelStep_WaitMoment(float _moment) : base(null)
	{
		moment = _moment;
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.LevelTime >= moment;
	}
}
