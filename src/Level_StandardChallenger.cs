/*
 * Runs one configured challenge as a level built on the replay level. Awake reads the challenge
 * from Master.currentPlayBox, queues the scene objects that its type needs (targets, hoop paths,
 * stop zones, slalom gates) relative to the challenge runway, and copies the aircraft's start
 * power, speed, gear and fuel. After base.Awake it applies engine states, engine wear and the
 * damage model. StartMission places the aircraft against the ILS transform, sets the wind, picks
 * the controller class that matches the challenge type and wraps it in a single challenge step
 * before base.StartMission. Win saves through that controller, and a game over marks the last play
 * as invalid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level_StandardChallenger : Level_Replay
{

	/// <summary>
	/// Set from Master.currentPlayBox at the start of Awake; every later method reads it.
	/// </summary>
	ChallengerBase challenger; //Contiene la challenge configurata nel LevelGenerator
	/// <summary>
	/// Created in StartMission; Win calls Save on it, so StartMission must run first.
	/// </summary>
	ChallengerController challengerController;
	RW_Airport airport;
	Transform ils;

	protected override void Awake()
	{
		challenger = Master.currentPlayBox.challenge;
		#region LandingRunwaySetting
		// The target cylinder sits just above the runway, its z offset picked by subType: 1 gives
		// -150, 2 gives 1000, 3 gives -50, and any other value 0.
		if (challenger.challengerType == ChallengerBase.ChallengerType.HitPoint)
		{
			float zPosition = (0.1f);
			Vector3 pos = new Vector3(0f, zPosition, (0f));
			if (challenger.subType == 1)
				pos = new Vector3(0f, zPosition, -150f);
			if (challenger.subType == 2)
				pos = new Vector3(0f, zPosition, 1000f);
			if (challenger.subType == 3)
				pos = new Vector3(0f, zPosition, -50f);
			worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
				challenger.airport.Ident,
				challenger.scenario.reverse,
				pos,
				new Vector3(0f, 0f, 0f),
				"Scene/TargetCylinder"
			));

		}
		#endregion
		#region HedgeHopping
		// Same offsets as the hit-point target for subTypes 1 and 2, but raised to 2.2, and the
		// prefab name is built from the subType.
		if (challenger.challengerType == ChallengerBase.ChallengerType.HedgeHopping)
		{
			float zPosition = (2.2f);
			Vector3 pos = new Vector3(0f, zPosition, (0f));
			if (challenger.subType == 1)
				pos = new Vector3(0f, zPosition, -150f);
			if (challenger.subType == 2)
				pos = new Vector3(0f, zPosition, 1000f);
			
			worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
				challenger.airport.Ident,
				challenger.scenario.reverse,
				pos,
				new Vector3(0f, 0f, 0f),
				"HedgeHopping/HedgeHopping" + challenger.subType
			));

		}
		#endregion
		#region LandingCompetition
		// The competition combines a target cylinder at -150 with a landing hoop path placed 10
		// up, using the same rotation as the fly-path and slalom courses.
		if (challenger.challengerType == ChallengerBase.ChallengerType.LandingCompetition)
		{
			Debug.Log("Landing Competition");
			float zPosition = (0.1f);
			Vector3 pos = new Vector3(0f, zPosition, -150f);
			worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
				challenger.airport.Ident,
				challenger.scenario.reverse,
				pos,
				new Vector3(0f, 0f, 0f),
				"Scene/TargetCylinder"
			));

			worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
				challenger.airport.Ident,
				challenger.scenario.reverse,
				new Vector3(0, 10, 0),
				new Vector3(355f, 180, 0),                
				"Scene/FlyPathLandingCompetition",
				true
			));
		}
		#endregion
		#region FlyPath
		if (challenger.challengerType == ChallengerBase.ChallengerType.FlyPath)
		{
			worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
				challenger.airport.Ident,
				challenger.scenario.reverse,
				new Vector3(0, 10, 0),
				new Vector3(355f, 180, 0),                
				"Scene/FlyPath" + challenger.subType,
				true
			));
		}
		#endregion
		#region StopHere
		if (challenger.challengerType == ChallengerBase.ChallengerType.StopHere)
		{
			// The stop zone is placed with the runway direction flag inverted and turned 90
			// degrees, unlike the other objects.
			worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
				challenger.airport.Ident,
				!challenger.scenario.reverse,
				new Vector3(0, 5.7f, 0),
				new Vector3(0, 90, 0),                
				"Scene/StopHere" + challenger.subType,
				true
			));
		}
		#endregion
		#region Slalom
		if (challenger.challengerType == ChallengerBase.ChallengerType.Slalom)
		{
			worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
				challenger.airport.Ident,
				challenger.scenario.reverse,
				new Vector3(0, 10, 0),
				new Vector3(355f, 180, 0),                
				"Scene/Slalom" + challenger.subType,
				true
			));
		}
		#endregion
		// These start values are assigned before base.Awake is called.
		Master.Aircraft = challenger.aircraft;
		StartPotenza = challenger.aircraftState.startPotenza;
		StartSpeed = challenger.aircraftState.startSpeed;
		StartCarrello = challenger.aircraftState.startGearState;
		rightFuelStartQuantity = challenger.aircraftState.startTankRight;
		leftFuelStartQuantity = challenger.aircraftState.startTankLeft;
		Debug.Log("Start velocità:" + StartSpeed);
		airport = SetupForAirport(challenger.airport.Name, challenger.scenario.airportIdent);

        base.Awake();

		// Runs after base.Awake and reads ActiveAircraft; the start-state arrays are indexed per
		// engine, so they need at least as many entries as the aircraft has engines.
		for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
		{
			InputManager.ActiveInputManager.setEngineSwitch(i, challenger.aircraftState.StartEngineStates[i] == Engine.EngineState.Started);
			ActiveAircraft.goEngineManager[i].state = challenger.aircraftState.StartEngineStates[i];
			// An efficiency of 0.8 passes 0.2 to BrokeEngine.
			ActiveAircraft.goEngineManager[i].BrokeEngine(1 - challenger.aircraftState.EngineEfficencies[i]);
		}
		// The challenge's damage status object itself becomes the aircraft's damage manager and is
		// then initialised.
		Level.ActiveLevel.ActiveAircraft.damageManager = challenger.aircraftState.damageStatus;
		Level.ActiveLevel.ActiveAircraft.damageManager.Init();
	}

	public override void StartMission()
	{
		// The ILS transform serves as the reference frame for both the start position and the
		// wind.
		ils = InstantiateNavigationManager(airport, challenger.scenario.reverse, false);
		setChallengerPosition(ils, challenger.scenario);

		// The wind direction is turned by the runway heading and reversed: a challenge wind of 30
		// on an ILS yawed 90 gives 300.
		UpdateWindSetting(Master.currentPlayBox.weather.Wind, 180f + challenger.weatherCondition.WindDirection + ils.eulerAngles.y);

		Debug.Log("Tipo sfida:"+challenger.challengerType+"subType:"+ challenger.subType);
		#region ChallengerController
		// Each challenge type maps to one controller class through this chain of checks.
		if (challenger.challengerType == ChallengerBase.ChallengerType.HedgeHopping)
		{
			challengerController = new ChallengerController_HedgeHopping();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.FlyPath)
		{
			challengerController = new ChallengerController_FlyPath();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.LandingCompetition)
		{
			challengerController = new ChallengerController_LandingCompetition();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.HitPoint)
		{
			challengerController = new ChallengerController_HitPoint();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastLand)
		{
			challengerController = new ChallengerController_FastLand();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.ShorterLand)
		{
			challengerController = new ChallengerController_ShoterLand();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.SoftLand)
		{
			challengerController = new ChallengerController_SoftLand();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.HighPoint)
		{
			challengerController = new ChallengerController_HighPoint();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastSpeed)
		{
			challengerController = new ChallengerController_HighSpeed();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.LateTakeOff)
		{
			challengerController = new ChallengerController_LateTakeoff();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastTakeOff)
		{
			challengerController = new ChallengerController_FastTakeoff();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.FastTimeTakeOff)
		{
			challengerController = new ChallengerController_FastTimeTakeoff();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.TakeOffAndLanding)
		{
			challengerController = new ChallengerController_TakeOffAndLanding();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.Planing)
		{
			challengerController = new ChallengerController_Planing();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.LowFly)
		{
			challengerController = new ChallengerController_LowFly();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.StopHere)
		{
			challengerController = new ChallengerController_StopHere();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.Wheeling)
		{
			challengerController = new ChallengerController_Wheeling();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.Slalom)
		{
			challengerController = new ChallengerController_Slalom();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.CloseCall)
		{
			challengerController = new ChallengerController_CloseCall();
		}
		if (challenger.challengerType == ChallengerBase.ChallengerType.Airport2Airport)
		{
			// Airport to airport flies to the airport nearest the challenge airport, passed to the
			// controller by ident.
			RW_Airport nearestAirport = RW_Main.GetNearestAirport(challenger.airport);
			Debug.Log("Airport near :" + challenger.airport + " = " + nearestAirport + "(" + ((RW_Coordinate)nearestAirport - (RW_Coordinate)airport) * 1000f / 1852f + ")");
			challengerController = new ChallengerController_Airport2Airport(nearestAirport.Ident);
		}
		// Init receives the full challenge before the controller is wrapped in the level's only
		// added step.
		challengerController.Init(challenger);
		#endregion
		#region Steps

		Steps.Add(new LevelStep_Challenger(challengerController));
		#endregion
		base.StartMission();
		ShowInAppPush(challenger.airport.Ident);

	}

	public override void InitReplay(int index)
	{
		base.InitReplay(index);
	}

	public override void ShowWinSummary()
	{
		if (Debug.isDebugBuild)
		{
			StartCoroutine(saveStat(true));
		}
		else
		{
			Debug.Log("Not stat needed");
		}
		base.ShowWinSummary();
	}

	public override void Win()
	{
		Debug.Log("Saving record, game state:" + Master.GameState);
		// The controller saves its record before the base win flow runs.
		challengerController.Save();
		base.Win();
	}

	public override void ShowGameOverSummary()
	{
		Debug.Log("challenger.InvalidLastPlay()");
		// Marks the challenge's last play as invalid before the game-over summary.
		challenger.InvalidLastPlay();
		if (Debug.isDebugBuild)
		{
			StartCoroutine(saveStat(false));
		}
		else
		{
			Debug.Log("Not stat needed");
		}
		base.ShowGameOverSummary();
	}

	#region aggiunta statistiche di gioco
	private System.Collections.IEnumerator saveStat(bool success)
	{
		yield return null;
	}
	#endregion
}
