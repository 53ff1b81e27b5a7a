/// <summary>
/// Braking hard from high speed: accomplished while the airbrake is fully out and the throttle
/// closed.
/// </summary>
public class LevelStep_FastBreak : LevelStep
{
	private const float fullAirbrake = 0.99f;
	private const float idlePower = 0.01f;

	public LevelStep_FastBreak(TextMessageEntity _message) : base(_message)
	{
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Airbrake >= fullAirbrake && InputManager.ActiveInputManager.Potenza <= idlePower;
	}
}
