using UnityEngine;

/// <summary>
/// One of the two control panel selectors: SwitchR chooses among panels 0 to 2 and SwitchL among
/// panels 3 to 5 (Level.InstantiateControls). Each release of the control moves to the next panel
/// of its group that the level allows (Level.canSelectControlPanel); Level then reports the panel
/// shown through SelectedIndex, the position within the group, or -99 when the panel shown belongs
/// to the other selector. positions holds one mark per panel, shown on the selected one.
/// </summary>
public class SingleControlManager_Selector : SingleControlManager
{
	private const int PanelsPerSelector = 3;

	public GameObject[] positions = new GameObject[0];
	private int selectedIndex = -99;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			selectedIndex = value;
			for (int i = 0; i < positions.Length; i++)
			{
				positions[i].SetActive(i == selectedIndex);
			}
		}
	}

	public override void OnPress(bool pressed)
	{
		base.OnPress(pressed);
		if (pressed)
		{
			return;
		}
		int firstPanel = (this == Level.ActiveLevel.SwitchL) ? PanelsPerSelector : 0;
		// The panel shown, as the level has it (the first one is shown before any selection).
		int current = Level.ActiveLevel.CurrentPanelIndex - firstPanel;
		// From the other selector's panels the first of this group comes next; otherwise the one
		// after the current, wrapping round.
		for (int step = 0; step < PanelsPerSelector; step++)
		{
			int index = (current < 0 || current >= PanelsPerSelector) ? step : (current + 1 + step) % PanelsPerSelector;
			if (Level.ActiveLevel.canSelectControlPanel(firstPanel + index))
			{
				Level.ActiveLevel.CurrentPanelIndex = firstPanel + index;
				return;
			}
		}
	}
}
