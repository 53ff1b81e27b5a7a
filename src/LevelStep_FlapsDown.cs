/// <summary>
/// Flaps down: accomplished while the flap lever is at the given degrees or more. With
/// waitInPlace the flaps themselves must have got there (the aircraft's flaps, which a flap
/// failure holds back, no longer moving), as the autopilot steps wait for a value to be reached;
/// otherwise setting the lever is enough. On the RU145 the lever raises the nose.
/// </summary>
public class LevelStep_FlapsDown : LevelStep
{
	private float flaps;
	private bool waitInPlace;

	public LevelStep_FlapsDown(TextMessageEntity _message, float _flaps, bool _waitInPlace, string _tutorialControlName, string _tutorialVerb) : this(_message, _flaps, _waitInPlace, _tutorialControlName, _tutorialVerb, null)
	{
	}

	public LevelStep_FlapsDown(TextMessageEntity _message, float _flaps, bool _waitInPlace, string _tutorialControlName, string _tutorialVerb, TextMessagePool _messagePool) : base(_message, _messagePool, _tutorialControlName, _tutorialVerb)
	{
		flaps = _flaps;
		waitInPlace = _waitInPlace;
	}

	public override bool isAccomplished()
	{
		if (InputManager.ActiveInputManager.Flaps < flaps)
		{
			return false;
		}
		if (waitInPlace)
		{
			Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
			return aircraft.Flaps >= flaps && !aircraft.flapsIsMoving;
		}
		return true;
	}
}
