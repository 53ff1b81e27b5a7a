/// <summary>
/// Bringing up a control panel (Level.ControlPanels index, see AircraftComponent.ComponentCategory):
/// accomplished while that panel is shown. When automatic (the default) the step shows it itself
/// once its message has been shown; otherwise the player selects it, and the step points at the
/// panel selector of its group (SwitchR for panels 0 to 2, SwitchL for 3 to 5), showing it if the
/// lesson had hidden it.
/// </summary>
public class LevelStep_ELChangePanel : LevelStep
{
	private int panelIndex;
	private bool automatic;

	public LevelStep_ELChangePanel(TextMessageEntity _message, int _panelIndex) : this(_message, _panelIndex, true)
	{
	}

	public LevelStep_ELChangePanel(TextMessageEntity _message, int _panelIndex, bool _automatic) : base(_message, _automatic ? null : (_panelIndex < 3 ? "SwitchR" : "SwitchL"), null)
	{
		panelIndex = _panelIndex;
		automatic = _automatic;
	}

	public override void Update()
	{
		if (automatic && !isAccomplished() && isMessageShown())
		{
			Level.ActiveLevel.CurrentPanelIndex = panelIndex;
		}
		base.Update();
	}

	public override bool isAccomplished()
	{
		return Level.ActiveLevel.CurrentPanelIndex == panelIndex;
	}
}
