/*
 * Timed landing challenge driven by the play box's fastland data. Awake copies its start state
 * into the level before base.Awake, then sets each engine's switch and state. StartMission places
 * the aircraft relative to the runway's ILS, sets wind, and queues a five-second wait, a
 * 304-second timer, engine and damage degradation, the landing-and-stop step and success. Win
 * records points computed from LevelTime, while GameOver, including a timeout, records zero.
 */
using UnityEngine;

public class Level_FastLand : Level_Replay
{
	public enum Phases
	{
		STOPPING,
		FINISH
	}

	private new LevelPhase stopping = new LevelPhase(0);

	private new LevelPhase finish = new LevelPhase(1);

	private LevelStep stopStep;

	private float startTime;

	protected FastLand fastLand;

	private RW_Airport airport;

	protected Transform ils;

	protected ChallengerAircraftState aircraftState;

	protected int startPanel;

	protected override void InstantiateControls()
	{
		base.InstantiateControls();
		CurrentPanelIndex = 0;
	}

	public override void MissionTimeOut()
	{
		GameOver(Localization.Get("fastland_result_timeout"));
	}

	protected override void Awake()
	{
		fastLand = Master.currentPlayBox.fastland;
		aircraftState = fastLand.AereoState;
		StartPotenza = aircraftState.startPotenza;
		StartSpeed = aircraftState.startSpeed;
		StartCarrello = aircraftState.startGearState;
		rightFuelStartQuantity = aircraftState.startTankRight;
		leftFuelStartQuantity = aircraftState.startTankLeft;
		airport = SetupForAirport(fastLand.airport.Name, fastLand.scenario.airportIdent);
		base.Awake();
		// Runs after base.Awake and reads ActiveAircraft; the start state needs an engine state
		// for each engine.
		for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
		{
			InputManager.ActiveInputManager.setEngineSwitch(i, aircraftState.StartEngineStates[i] == Engine.EngineState.Started);
			ActiveAircraft.goEngineManager[i].state = aircraftState.StartEngineStates[i];
		}
	}

	public override void StartMission()
	{
		ils = InstantiateNavigationManager(airport, fastLand.scenario.reverse, false);
		setChallengerPosition(ils, fastLand.scenario);
		// Wind direction is 180 plus the weather's direction plus the ILS yaw, not wrapped here:
		// weather 90 and yaw 30 give 300.
		UpdateWindSetting(Master.currentPlayBox.weather.Wind, 180f + fastLand.weatherCondition.WindDirection + ils.eulerAngles.y);
		Steps.Add(new LevelStep_Wait(5f));
		Steps.Add(new LevelStep_Do(delegate
		{
			Level.ActiveLevel.ActivateTimer(304f);
		}));
		Steps.Add(new LevelStep_Do(delegate
		{
			for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
			{
				// An engine efficiency of 0.8 passes 0.2 to BrokeEngine; efficiency 1 passes 0.
				ActiveAircraft.goEngineManager[i].BrokeEngine(1f - aircraftState.EngineEfficencies[i]);
			}
			Level.ActiveLevel.ActiveAircraft.damageManager = aircraftState.damageStatus;
		}));
		Steps.Add(new LevelStep_ELLandingStopTutorial(null, fastLand.airport.Ident, null, null, null));
		Steps.Add(new LevelStep_Success(null));
		base.StartMission();
		ShowInAppPush(fastLand.airport.Ident);
	}

	public override void InitMission()
	{
		startTime = Time.time;
		base.InitMission();
	}

	public override void GameOver(string Message)
	{
		Master.currentPlayBox.fastland.updateLandsPoints(0);
		base.GameOver(Message);
	}

	public override void Win()
	{
		int num = Master.currentPlayBox.fastland.calculatePoint(LevelTime);
		Master.currentPlayBox.fastland.updateLandsPoints(num);
		base.Win();
	}
}
