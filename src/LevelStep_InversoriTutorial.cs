/// <summary>
/// Stopping at the airport with the thrust reversers: accomplished while the aircraft stands
/// stopped there, as LevelStep_ELLandingStopTutorial, once the reverse lever has been used since
/// the step started.
/// </summary>
public class LevelStep_InversoriTutorial : LevelStep_ELLandingStopTutorial
{
	private bool inversoriUsed;

	public LevelStep_InversoriTutorial(TextMessageEntity _message, string _ident) : base(_message, _ident)
	{
	}

	public override void Init()
	{
		base.Init();
		inversoriUsed = false;
	}

	public override void Update()
	{
		if (InputManager.ActiveInputManager.Inversori > 0f)
		{
			inversoriUsed = true;
		}
		base.Update();
	}

	public override bool isAccomplished()
	{
		return inversoriUsed && base.isAccomplished();
	}
}
