/// <summary>
/// Switching one autopilot mode on or off: accomplished while the mode is in the state asked.
/// </summary>
public class LevelStep_Autopilot : LevelStep
{
	public enum AutoPilot
	{
		VS,
		ALT
	}

	private AutoPilot mode;
	private bool on;

	public LevelStep_Autopilot(TextMessageEntity _message, AutoPilot _mode, bool _on, string _tutorialControlName, string _tutorialVerb) : base(_message, _tutorialControlName, _tutorialVerb)
	{
		mode = _mode;
		on = _on;
	}

	public override bool isAccomplished()
	{
		AircraftAutopilot autoPilot = Level.ActiveLevel.ActiveAircraft.AutoPilot;
		bool modeOn = (mode == AutoPilot.VS) ? autoPilot.vsOn : autoPilot.altOn;
		return modeOn == on;
	}
}
