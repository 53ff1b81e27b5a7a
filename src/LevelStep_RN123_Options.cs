/// <summary>
/// The RN123's cargo doors, its two aircraft options: the nose (OptionA) and the rear ramp
/// (OptionB), whose states run from 0 open to 1 closed. Accomplished while the door named is fully
/// open, or, for TUTTO_CHIUSO, while both are fully closed.
/// </summary>
public class LevelStep_RN123_Options : LevelStep
{
	public enum ControlType
	{
		PEDANA_APERTA,
		MUSO_APERTO,
		TUTTO_CHIUSO
	}

	private ControlType controlType;

	public LevelStep_RN123_Options(TextMessageEntity _message, ControlType _controlType) : this(_message, _controlType, null, null)
	{
	}

	public LevelStep_RN123_Options(TextMessageEntity _message, ControlType _controlType, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
		controlType = _controlType;
	}

	public override bool isAccomplished()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		switch (controlType)
		{
			case ControlType.PEDANA_APERTA:
				return aircraft.OptionBState == 0f;
			case ControlType.MUSO_APERTO:
				return aircraft.OptionAState == 0f;
			default:
				return aircraft.OptionAState == 1f && aircraft.OptionBState == 1f;
		}
	}
}
