/*
 * Runs a navigation-failure lesson. A radar fault is set partway through a long intro, then the
 * player flies toward the mission target and lands. Awake sets the starting state and the
 * navigation target, then builds the intro, near, land and finish phases in play order. Each
 * frame, LateUpdate checks whether the fly-to step is accomplished while an intro step is still
 * current. If it is, the rest of the intro is cut and Steps is replaced with just the land and
 * finish phases.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0601 : Level_BaseSummaryMission {
	public enum Phases {
		INTRO,
		NEAR,
		LAND,
		FINISH
	};
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase near = new LevelPhase((int) Phases.NEAR);
	private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);
	
	private LevelStep landStep;
	private LevelStep nearStep;

	protected override void Awake() {
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling,false);

		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		
		startPanel = 0;
		startView = 0;

		
		base.Awake();

		StateManager.ActiveStateManager.SetMissionTarget (new RW_NavigationTarget("MIZONE4"));

		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro2")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro3")));
		
		intro.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_61_search")));

		// The radar is marked damaged as a step of its own. The fault therefore appears after the
		// search message and before the messages that explain it.
		intro.Add(new LevelStep_Do(delegate {
			Level.ActiveLevel.ActiveAircraft.damageManager.radar.isCurrentyDamaged = true;
		}));
		
		intro.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_61_error")));
		intro.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_61_radar")));
		intro.Add (new LevelStep (TextMessageEntity.CreateLocalized ("msg_mss_61_map")));

		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro4")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro5")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro6")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro7")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro8")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro9")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_61_intro10")));

		// The fly-to step has no message and is passed 3000f. It is kept in nearStep so LateUpdate
		// can check it while the intro is still running.
		nearStep = near.Add (new LevelStep_FlyTo (null, 3000f));

		landStep = land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_61_find"),Master.currentPlayBox.mission.scenario.airportIdent));

		finish.Add (new LevelStep_Success (TextMessageEntity.CreateLocalized ("msg_mss_61_finish")));
		
		Steps.AddRange (intro);
		Steps.AddRange (near);
		Steps.AddRange (land);
		Steps.AddRange (finish);
    }

    // Update is called once per frame
    void LateUpdate() {
		
		// Example: the fly-to step is accomplished while the seventh intro message is current.
		// That step is stopped and play restarts at the landing step, which drops the remaining
		// intro messages and the near phase.
		if (CurrentStep != null && CurrentStep.levelPhaseID == (int) Phases.INTRO
			&& nearStep.isAccomplished ()) {
			CurrentStep.Stop ();
			

			Steps = new List<LevelStep>();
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
