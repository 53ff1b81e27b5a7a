/// <summary>
/// A part of the aircraft's cockpit. ComponentCategory names the control panels by their index in
/// Level.ControlPanels, the value the missions give Level.CurrentPanelIndex and
/// LevelStep_ELChangePanel: panel 0 holds the simple controls and panel 3 the map.
/// </summary>
public class AircraftComponent
{
	public enum ComponentCategory
	{
		FIRST_PANEL = 1,
		SECOND_PANEL = 2,
		FOURTH_PANEL = 4,
		FIFTH_PANEL = 5
	}
}
