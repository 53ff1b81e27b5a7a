/// <summary>
/// Landing gear up: accomplished while the gear is fully retracted.
/// </summary>
public class LevelStep_GearUp : LevelStep
{
	public LevelStep_GearUp(TextMessageEntity _message) : base(_message)
	{
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP;
	}
}
