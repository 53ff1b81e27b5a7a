/// <summary>
/// Accomplished while the APU is running, which keeps the controls alive with no engine working.
/// </summary>
public class LevelStep_ApuOn : LevelStep
{
	public LevelStep_ApuOn(TextMessageEntity _message) : base(_message)
	{
	}

	public LevelStep_ApuOn(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.ApuOn;
	}
}
