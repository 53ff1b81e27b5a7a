using UnityEngine;

/// <summary>
/// The in-flight map of control panel 3. Tapping an airport pin (MenuViewInGame passes the map's
/// MapSelectionChanged on) makes it the custom navigation target and turns the navigation to it;
/// tapping the same pin again goes back to the mission target. Level.MapMode tells whether the
/// map is open.
/// </summary>
public class MapInGame : MonoBehaviour
{
	public static MapInGame instance;

	private MapPin selectedPin;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		if (Level.ActiveLevel != null)
		{
			Level.ActiveLevel.MapMode = true;
		}
	}

	/// <summary>
	/// Puts the map back to its starting state: the selection is dropped (the chosen target stays)
	/// and, with close, the map counts as closed. Level calls it when the panel is left.
	/// </summary>
	public void initializeMap(bool close)
	{
		selectedPin = null;
		if (close)
		{
			Level.ActiveLevel.MapMode = false;
		}
	}

	public void MapSelectionChanged(MapPin pin)
	{
		StateManager stateManager = StateManager.ActiveStateManager;

		if (selectedPin == pin)
		{
			// Secondo tocco sullo stesso aeroporto: si torna all'obiettivo della missione.
			selectedPin = null;
			if (!stateManager.missionTargetSelected)
			{
				stateManager.SwitchMissionCustom();
			}
			return;
		}

		// Only airports can be a navigation target.
		if (pin.Airport == null)
		{
			return;
		}

		selectedPin = pin;
		stateManager.CustomTarget = new RW_NavigationTarget(pin.Airport.Ident);
		if (stateManager.missionTargetSelected)
		{
			stateManager.SwitchMissionCustom();
		}
		else
		{
			RW_NavigationManager.instance.SetTarget(stateManager.CustomTarget);
		}
	}
}
