/*
 * Free-flight level built from the play box's flight simulator settings. Awake loads fuel,
 * passengers and cargo from per-aircraft PlayerPrefs, and sets up the airport and engine states
 * around base.Awake. StartMission places the aircraft at its ILS-relative start, applies wind and
 * hands the whole session to a single LevelStep_FlightSimulator of the chosen type.
 */
using UnityEngine;

public class Level_FlightSimulator : Level_Replay
{
	public SingleControlManager_Hider TimeHider;

	public SingleControlManager_Hider MeteoHider;

	private LevelStep stopStep;

	protected FlightSimulator flightSimulator;

	private RW_Airport airport;

	protected Transform ils;

	protected ChallengerAircraftState aircraftState;

	protected int startPanel;

	protected override void InstantiateControls()
	{
		base.InstantiateControls();
		CurrentPanelIndex = 0;
		TimeHider = Manager.instance.AirplaneControls.transform.Find("TimeButton").GetComponent<SingleControlManager_Hider>();
		MeteoHider = Manager.instance.AirplaneControls.transform.Find("MeteoButton").GetComponent<SingleControlManager_Hider>();
		// Time and weather buttons are unhidden unless the weather engine is "real".
		if (Master.WeatherEngine != "real")
		{
			TimeHider.isHide = (MeteoHider.isHide = false);
		}
	}

	protected override void LoadWeatherSet()
	{
		if (Master.WeatherEngine == "random")
		{
			// With random weather a fresh set is rolled on every load, replacing the one chosen
			// when the session was created.
			Master.currentPlayBox.flightSimulator.weatherCondition = RW_Weather.GetRandom();
		}
		base.LoadWeatherSet();
	}

	protected override void Awake()
	{
		flightSimulator = Master.currentPlayBox.flightSimulator;
		aircraftState = flightSimulator.AereoState;
		StartPotenza = aircraftState.startPotenza;
		StartSpeed = aircraftState.startSpeed;
		StartCarrello = aircraftState.startGearState;
		// Both tanks get the same fraction, 0.5 when no setup was saved for this aircraft.
		rightFuelStartQuantity = (leftFuelStartQuantity = PlayerPrefs.GetFloat("AircraftSetup_StartFuel" + Master.Aircraft, 0.5f));
		// The scenario ident is overwritten from the airport before SetupForAirport reads it.
		flightSimulator.scenario.airportIdent = Master.currentPlayBox.flightSimulator.airport.Ident;
		airport = SetupForAirport(flightSimulator.airport.Name, flightSimulator.scenario.airportIdent);
		base.Awake();
		AircraftsData.AircraftData aircraftData = AircraftsData.Aircraft[Master.Aircraft];
		// Extra mass is 70 per passenger seat times the passenger fraction, plus the maximum load
		// times the load fraction. For 100 seats at 0.5 and a 2000 load at 0.25 that gives 3500 +
		// 500 = 4000; with no saved setup both fractions are 0.
		ActiveAircraft.fuelManager.extraMass = (float)(aircraftData.maxPax * 70) * PlayerPrefs.GetFloat("AircraftSetup_Passenger" + Master.Aircraft, 0f) + (float)aircraftData.maxKgLoad * PlayerPrefs.GetFloat("AircraftSetup_Load" + Master.Aircraft, 0f);
		Debug.Log("Aircraft extra mass:" + ActiveAircraft.fuelManager.extraMass);
		Debug.Log("Aircraft extra mass:" + (float)(aircraftData.maxPax * 70) * PlayerPrefs.GetFloat("AircraftSetup_Passenger" + Master.Aircraft, 0f));
		Debug.Log("Aircraft extra mass:" + (float)aircraftData.maxKgLoad * PlayerPrefs.GetFloat("AircraftSetup_Load" + Master.Aircraft, 0f));
		for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
		{
			InputManager.ActiveInputManager.setEngineSwitch(i, aircraftState.StartEngineStates[i] == Engine.EngineState.Started);
			ActiveAircraft.goEngineManager[i].state = aircraftState.StartEngineStates[i];
		}
	}

	public override void StartMission()
	{
		ils = InstantiateNavigationManager(airport, flightSimulator.scenario.reverse, false);
		setChallengerPosition(ils, flightSimulator.scenario);
		UpdateWindSetting(Master.currentPlayBox.weather.Wind, 180f + flightSimulator.weatherCondition.WindDirection + ils.eulerAngles.y);
		Steps.Add(new LevelStep_FlightSimulator(flightSimulator.type));
		base.StartMission();
	}
}
