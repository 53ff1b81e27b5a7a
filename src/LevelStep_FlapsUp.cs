/// <summary>
/// Flaps up: accomplished while the flap lever is in its first band (below 5 degrees), the one
/// every aircraft takes as retracted. On the RU145 the same lever lowers the nose.
/// </summary>
public class LevelStep_FlapsUp : LevelStep
{
	private const float upBand = 5f;

	public LevelStep_FlapsUp(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb) : this(_message, _tutorialControlName, _tutorialVerb, null)
	{
	}

	public LevelStep_FlapsUp(TextMessageEntity _message, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
	}

	public override bool isAccomplished()
	{
		return InputManager.ActiveInputManager.Flaps < upBand;
	}
}
