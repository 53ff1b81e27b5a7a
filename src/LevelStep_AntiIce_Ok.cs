/// <summary>
/// Accomplished while the anti-ice is switched on. Mission 0202 polls it from the start, before the
/// ice comes, to skip the rest of its briefing once the player has turned it on.
/// </summary>
public class LevelStep_AntiIce_Ok : LevelStep
{
	public LevelStep_AntiIce_Ok(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.ActiveAircraft.AntiIceOn;
	}
}
