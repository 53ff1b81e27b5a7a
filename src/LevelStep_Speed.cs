/// <summary>
/// Slowing down for the landing gear: accomplished while the speed is under 150 m/s, the limit
/// below which the gear may be lowered (keyBinder).
/// </summary>
public class LevelStep_Speed : LevelStep
{
	private const float gearLimitSpeed = 150f;

	public LevelStep_Speed(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : this(_message, _tutorialControlName, _tutorialVerb, null)
	{
	}

	public LevelStep_Speed(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		return StateManager.ActiveStateManager.Speed < gearLimitSpeed;
	}
}
