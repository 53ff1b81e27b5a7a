/// <summary>
/// Waits for the player to find the airbrake failed: accomplished while the airbrake control is
/// pulled and the airbrake, being damaged, does not follow it.
/// </summary>
public class LevelStep_WaitAirbrakeFail : LevelStep
{
	public LevelStep_WaitAirbrakeFail(TextMessageEntity _message) : base(_message)
	{
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Airbrake > 0f && Level.ActiveLevel.ActiveAircraft.damageManager.airBrake.isCurrentyDamaged;
	}
}
