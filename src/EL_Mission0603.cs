/*
 * Runs an emergency in which a landing aircraft model is spawned above the player, followed by
 * take-off, flight and landing. InstantiateControls deactivates the children of the first control
 * panel. StartMission spawns the model and disables the player's controls, and an intro step later
 * re-enables the controls and reactivates those children. Awake fills six phases but appends only
 * intro, check, fly, land and finish to Steps. LateUpdate jumps to finish once landing is
 * accomplished. While a CHECK step is current and the take-off step is not accomplished, it swaps
 * to a list that starts with the dodge phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0603 : Level_BaseSummaryMission {
	public enum Phases {
		INTRO,
		CHECK,
		DODGE,
		FLY,
		LAND,
		FINISH
	};

	private LevelPhase intro = new LevelPhase((int) Phases.INTRO);
	private LevelPhase check = new LevelPhase((int) Phases.CHECK);
	private LevelPhase dodge = new LevelPhase((int) Phases.DODGE);
	private LevelPhase fly = new LevelPhase((int) Phases.FLY);
	private LevelPhase land = new LevelPhase((int) Phases.LAND);
	private LevelPhase finish = new LevelPhase((int) Phases.FINISH);

	private LevelStep nearStep;
	private LevelStep landStep;

	//hide commands
	protected override void InstantiateControls() {
		Debug.Log ("Instantiate Controls");
		base.InstantiateControls ();
		
		Manager.instance.showPanelSelector (false,false);
		//tolgo alcuni pezzi di interfacci, senza nasconderli davvero
		for (int i = 0; i < ControlPanels[0].transform.childCount; ++i) {
			ControlPanels[0].transform.GetChild(i).gameObject.SetActive(false);
		}
		
		Manager.instance.showPanelSelector (false,false);
	}




	protected override void Awake() {
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling ,false);

		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;

		aircraftState.startPotenza = 0.125f;
		
		startPanel = 0;
		startView = 0;
	
		base.Awake();
		intro.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro1",
			TextMessageEntity.Expression.Normal, TextMessageEntity.MessageUrgency.Normal, 2f, true)));
		
		// The waits and look-at steps form a fixed timeline: a wait of 8f, look up, a wait of 13f,
		// then a view reset before the controls are handed back.
		intro.Add (new LevelStep_WaitMoment(8.0f));
		
		intro.Add (new LevelStep_LookAt(LevelStep_LookAt.Lookable.Up));
		
		intro.Add (new LevelStep_WaitMoment(13.0f));
		
		intro.Add (new LevelStep_LookAt(LevelStep_LookAt.Lookable.Reset));
		
		// Controls come back only after the scripted look sequence. This undoes ControlsDisabled
		// from StartMission and the hidden panel children from InstantiateControls.
		intro.Add(new LevelStep_Do(delegate { 
			Level.ActiveLevel.ActiveAircraft.ControlsDisabled = false;
			InputManager.ActiveInputManager.SetCalibration();
			//ristabilisce i canvas nascosti
			Manager.instance.showPanelSelector (true,true);
			
			for (int i = 0; i < Level.ActiveLevel.ControlPanels[0].transform.childCount; ++i) {
				Level.ActiveLevel.ControlPanels[0].transform.GetChild(i).gameObject.SetActive(true);
			} 
		}));
		
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro2")));
		intro.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro3")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_intro5")));
		
		// A wait of 70f comes before the crash message, and the check phase adds another wait of
		// 75f. During that window LateUpdate tests the take-off step.
		intro.Add (new LevelStep_WaitMoment(70.0f));
		
		intro.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_63_crash")));


		check.Add (new LevelStep_WaitMoment(75.0f));
		check.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_63_crash2")));

		// The take-off step is kept in nearStep. The dodge phase is not in the first Steps list,
		// so it plays only after the LateUpdate rebuild.
		nearStep = dodge.Add (new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_63_crash1"),1000f, 400f));

		dodge.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_63_fly1")));

		fly.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_63_fly2")));
		fly.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_63_fly3")));

		landStep = land.Add (new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_63_land"),
                                                                                                    Master.currentPlayBox.mission.scenario.airportIdent));

		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_63_finish")));

		
		Steps.AddRange (intro);
		Steps.AddRange (check);
		Steps.AddRange (fly);
		Steps.AddRange (land);
		Steps.AddRange (finish);
		
    }
	
	public override void StartMission() {
		
		base.StartMission ();
		//carica l'atterraggio
		GameObject OggettoAereo = ((GameObject)(GameObject)Object.Instantiate(
			Resources.Load("Elements/Buildings/a340Landing")));
		// The model is placed 1000 units above the reference point. Its simulation then gets that
		// reference transform, and it is parented under the world's air container.
		OggettoAereo.transform.position = MissionReferencePoint.transform.position + Vector3.up *1000f;
		//va nello spazio
		OggettoAereo.GetComponent<AircraftSimulate>().parentReference = MissionReferencePoint.transform;
		OggettoAereo.transform.parent = RW_WorldManager.instance.Airs;
		// The player's controls stay disabled from the start of the mission until the intro
		// delegate sets ControlsDisabled back to false.
		ActiveAircraft.ControlsDisabled = true;
	}
	
	// Update is called once per frame
    void LateUpdate() {
		
		//### aggiorna eventi solo alla fine
		if (CurrentStep != null && CurrentStep.levelPhaseID != (int) Phases.FINISH
			&& landStep.isAccomplished ()) {

			// Any phase other than FINISH is abandoned once landStep is accomplished, and Steps is
			// replaced with the success step alone.
			CurrentStep.Stop ();


			Steps = new List<LevelStep>();

			Steps.AddRange (finish);


			SetStep (0);		
		}

		if (CurrentStep != null && CurrentStep.levelPhaseID == (int) Phases.CHECK
			&& !nearStep.isAccomplished()) {
			// Example: a CHECK step is current and nearStep is not yet accomplished. The wait is
			// stopped and Steps becomes dodge, fly, land and finish from index 0, so the take-off
			// step becomes current.
			CurrentStep.Stop ();
			
			Steps = new List<LevelStep>();

			Steps.AddRange (dodge);
			Steps.AddRange (fly);
			Steps.AddRange (land);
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
