/// <summary>
/// Landing gear down: accomplished while the gear is down and locked (not still extending).
/// Missions also poll it to repeat the landing preparation when the gear goes up again.
/// </summary>
public class LevelStep_GearDown : LevelStep
{
	public LevelStep_GearDown(TextMessageEntity _message) : base(_message)
	{
	}

	public LevelStep_GearDown(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN;
	}
}
