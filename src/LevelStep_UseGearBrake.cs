/// <summary>
/// Using the wheel brakes: accomplished while the brake control (the combined gear and air brake,
/// InputManager.Airbrake, which on the ground brakes the wheels) is applied.
/// </summary>
public class LevelStep_UseGearBrake : LevelStep
{
	public LevelStep_UseGearBrake() : base(null)
	{
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Airbrake > 0f;
	}
}
