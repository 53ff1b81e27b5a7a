/// <summary>
/// The mission is accomplished: its message closes the sequence. From here on the mission timer
/// no longer runs, so a timed mission cannot run out of time while its end messages are shown.
/// </summary>
public class LevelStep_Success : LevelStep
{
	public LevelStep_Success(TextMessageEntity _message) : base(_message)
	{
	}

	public LevelStep_Success(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
	}

	public override void Init()
	{
		base.Init();
		Level.ActiveLevel.timerEnabled = false;
	}
}
