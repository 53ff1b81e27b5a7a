/*
 * Runs a ground-handling and take-off lesson. The player taxis into a marked zone, shuts the
 * engines down, opens the ramp and nose through panel-4 controls, sits through a fade, closes
 * everything, restarts the engines and takes off. Awake sets the fuel and places two extra objects
 * relative to the scenario airport, then fills six phases and appends them to Steps in order.
 * StartMission sets the navigation target after the base start. In LateUpdate, if the OFF phase
 * becomes current while the zone step is not accomplished, the zone marker is shown again and play
 * restarts from the zone phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0600 : Level_BaseSummaryMission {
	public enum Phases {
		INTRO,
		ZONE,
		OFF,
		LOAD,
		TAKEOFF,
		FINISH
	};
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase zone = new LevelPhase((int)Phases.ZONE);
	private LevelPhase off = new LevelPhase((int)Phases.OFF);
	private LevelPhase load = new LevelPhase((int)Phases.LOAD);
	private LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	private LevelStep zoneStep;
	private GameObject OggettoZona;

	protected override void Awake() {
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling,true);

		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		
		startPanel = 0;
		startView = 0;

		// Both objects are placed relative to the scenario airport and its reverse flag. This
		// first one loads the prefab named ZonaA, the same name that is passed to the reach-zone
		// step below.
		worldAdditionalObjects.Add (new RW_AdditionalLevelObject(Master.currentPlayBox.mission.scenario.airportIdent,
			Master.currentPlayBox.mission.scenario.reverse,
			new Vector3(286.0f, 7f, 3130.0f),
			new Vector3(0, 90, 0),
			"Elements/Buildings/ZonaA", true));

		worldAdditionalObjects.Add (new RW_AdditionalLevelObject(Master.currentPlayBox.mission.scenario.airportIdent,
			Master.currentPlayBox.mission.scenario.reverse,
			new Vector3(295.5f, 0f, 3243.4f),
			new Vector3(0, 90, 0),
			"Elements/Buildings/OM-0004", true));

		base.Awake();

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_intro2")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_intro3")));
		
		// Each camera change is a step of its own, so the view moves only when the sequence
		// reaches that point. Every one of these camera delegates ends with SetViewBase.
		zone.Add(new LevelStep_Do(delegate() {
			//forza il punto di osservazione
			CameraTouch c = CameraGroup.GetComponent<CameraTouch> ();
			c.ForcePanAndZoom = true;
			c.ForcedPanAngle = new Vector2(0,1f);
			c.ForcedZoom = -0.2f;
			InputManager.ActiveInputManager.SetViewBase();
		}));

		// The returned step is kept in zoneStep so LateUpdate can check whether the zone was
		// actually reached. The pool carries two hint messages with a value of 14f.
		zoneStep = zone.Add(new LevelStep_ReachZone(TextMessageEntity.CreateLocalized("msg_mss_60_move"),
			"ZonaA", null, null,
			new TextMessagePool (14f,
				TextMessageEntity.CreateLocalized("msg_mss_60_move_sol_a"),
				TextMessageEntity.CreateLocalized("msg_mss_60_move_sol_b"))));

		// The red zone marker is hidden once the zone is reached. LateUpdate shows it again when
		// it restarts the zone phase.
		zone.Add(new LevelStep_Do(delegate() {
			//nasconde la zona rossa perchè non serve più
			StopZoneDetector.zoneDetector.Hide ();
		}));
		
		zone.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_load")));
		
		zone.Add(new LevelStep_Do(delegate() {
			//forza il punto di osservazione
			CameraTouch c = CameraGroup.GetComponent<CameraTouch> ();
			c.ForcePanAndZoom = true;
			c.ForcedPanAngle = new Vector2(-0.95f,1.65f);
			c.ForcedZoom = -0.5f;
			InputManager.ActiveInputManager.SetViewBase();
		}));
		
		off.Add(new LevelStep_EnginesNoStart(TextMessageEntity.CreateLocalized("msg_mss_60_engoff")));

		load.Add (new LevelStep_ELChangePanel (TextMessageEntity.CreateLocalized ("msg_mss_60_panel4"), 4, false));
		
		load.Add(new LevelStep_Do(delegate() {
			//forza il punto di osservazione
			CameraTouch c = CameraGroup.GetComponent<CameraTouch> ();
			c.ForcePanAndZoom = true;
			c.ForcedPanAngle = new Vector2(-0.1f,-0.3f);
			c.ForcedZoom = -0.7f;
			InputManager.ActiveInputManager.SetViewBase();
		}));
		
		// The ramp and the nose are opened in separate steps. Each one comes after a camera move,
		// and the control and click names are passed to the options step as given.
		load.Add(new LevelStep_RN123_Options(TextMessageEntity.CreateLocalized("msg_mss_60_open1"), LevelStep_RN123_Options.ControlType.PEDANA_APERTA,
		                                     "4_Pedana",
		                                     "click0"));
		
		load.Add(new LevelStep_Do(delegate() {
			//forza il punto di osservazione
			CameraTouch c = CameraGroup.GetComponent<CameraTouch> ();
			c.ForcePanAndZoom = true;
			c.ForcedPanAngle = new Vector2(-0.8f,-0.3f);
			c.ForcedZoom = -0.7f;
			InputManager.ActiveInputManager.SetViewBase();
		}));
		
		load.Add(new LevelStep_RN123_Options(TextMessageEntity.CreateLocalized("msg_mss_60_open2"), LevelStep_RN123_Options.ControlType.MUSO_APERTO,
		                                     "4_Nose",
		                                     "click0"));

		// The forced pan and zoom are released and the camera is reset before the fade, so the
		// later phases use the free camera.
		load.Add(new LevelStep_Do(delegate() {
			//forza il punto di osservazione
			CameraTouch c = CameraGroup.GetComponent<CameraTouch> ();
			c.ForcePanAndZoom = false;
			c.Reset();
			InputManager.ActiveInputManager.SetViewBase();
		}));

		load.Add(new LevelStep_FadeOutFadeIn(TextMessageEntity.CreateLocalized("msg_mss_60_wait"),2.0f));
		load.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_60_loadfinish")));
		
		// This options step takes only the TUTTO_CHIUSO type, with no control or click name.
		load.Add(new LevelStep_RN123_Options(TextMessageEntity.CreateLocalized("msg_mss_60_close"), LevelStep_RN123_Options.ControlType.TUTTO_CHIUSO));
		
		load.Add (new LevelStep_EngineStartAll (TextMessageEntity.CreateLocalized ("msg_mss_60_engon")));
		
		load.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_60_taxi"))); 
		
		takeoff.Add (new LevelStep_TakeOff (TextMessageEntity.CreateLocalized ("msg_mss_60_takeoff"), 1000f, 300f)); 
		
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_60_finish")));
		
		// The intro is appended only here. The rebuild in LateUpdate starts from the zone phase,
		// so a restart does not replay the intro.
		Steps.AddRange (intro);
		Steps.AddRange (zone);
		Steps.AddRange (off);
		Steps.AddRange (load);
		Steps.AddRange (takeoff);
		Steps.AddRange (finish);
		
    }


	public override void StartMission() {
		
		base.StartMission ();

		// The target is set after base.StartMission has run. The identifier is passed through as a
		// plain string.
		StateManager.ActiveStateManager.SetMissionTarget (new RW_NavigationTarget(
			"MIZONE4"
		));
	}

	// Update is called once per frame
    void LateUpdate() {

		// This check runs before the null-step and message guards, so the restart can happen while
		// a message is on screen. Example: the engines-off step becomes current but zoneStep is
		// not accomplished. The step is stopped, the marker is shown, and Steps becomes zone, off,
		// load, takeoff and finish, starting at index 0.
		if (CurrentStep != null && CurrentStep.levelPhaseID == (int) Phases.OFF
			&& !zoneStep.isAccomplished ()) {
			//###setup
			StopZoneDetector.zoneDetector.Show ();
			//##/setup
			
			CurrentStep.Stop ();
			
			Steps = new List<LevelStep>();
			
			Steps.AddRange (zone);
			Steps.AddRange (off);
			Steps.AddRange (load);
			Steps.AddRange (takeoff);
			Steps.AddRange (finish);
			
			SetStep (0);		
		}

		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) {
			return;
		}

		if (isStallInProgress ()) {
			return;
		}


    }

}
