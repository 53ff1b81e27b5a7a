/*
 * Builds a flight lesson as one ordered list of steps: intro messages, a reach-speed step, a
 * fast-brake step, three landing-phase steps and a success step. Awake sets the starting fuel,
 * panel, view, flap and power values before calling base.Awake, then fills five phases and appends
 * them to Steps in phase order. Each frame, LateUpdate checks the airspeed while a BRAKE-phase
 * step is current. If the speed falls below a threshold, it stops that step and restarts from the
 * speed phase with a failure message in front.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0505 : Level_BaseSummaryMission {
	public enum Phases {
		INTRO,
		SPEED,
		BRAKE,
		LAND,
		FINISH
	};
	
	private LevelPhase intro = new LevelPhase((int) Phases.INTRO);
	private LevelPhase speed = new LevelPhase((int)Phases.SPEED);
	private LevelPhase brake = new LevelPhase((int) Phases.BRAKE);
	private LevelPhase land = new LevelPhase((int) Phases.LAND);
	private LevelPhase finish = new LevelPhase((int) Phases.FINISH);
	
	private LevelStep speedStep;

	protected override void Awake() {
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, true);
		
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		
		startPanel = 0;
		startView = 0;
		StartFlap = 40f;

		aircraftState.startPotenza = 0.45f;

		base.Awake();

        intro.Add(new LevelStep_Wait(2f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_intro2")));
		
		// The target speed is passed as a raw number. The confirmation message after it is reached
		// only after this step finishes, because Steps is played in list order from index 0.
		speed.Add (new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_55_1000"),514.444f));
		speed.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_1000_ok")));
		
		brake.Add (new LevelStep_FastBreak(TextMessageEntity.CreateLocalized("msg_mss_55_up")));
		
		land.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_up_ok")));
		land.Add (new LevelStep_DamageEngineAtAlt(TextMessageEntity.CreateLocalized("msg_mss_55_map"), 152.4f));
		land.Add (new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_55_eng"),Master.currentPlayBox.mission.scenario.airportIdent));

		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_55_finish")));
		
		// The order of these calls sets the order of play. LateUpdate reuses the same phase
		// objects when it rebuilds Steps, so a retry replays these same step instances.
		Steps.AddRange (intro);
		Steps.AddRange (speed);
		Steps.AddRange (brake);
		Steps.AddRange (land);
		Steps.AddRange (finish);

    }

    // Update is called once per frame
    void LateUpdate() {
		// No check runs while there is no current step, while a GUI message is still being shown,
		// or during a stall, so the speed test below only sees settled frames.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) {
			return;
		}

		if (isStallInProgress ()) {
			return;
		}

		//### Pop up the affranca motore, quando siamo sotto i 149 circa noda
		if (CurrentStep != null && CurrentStep.levelPhaseID == (int) Phases.BRAKE
			&& StateManager.ActiveStateManager.Speed < 149.18875f) {
			// Example: the speed is 140 while the brake step is current. The step is stopped and
			// Steps becomes the failure message, then speed, brake, land and finish. Play restarts
			// at index 0, so the player has to reach the target speed again.
			CurrentStep.Stop ();

			Steps = new List<LevelStep>();
			Steps.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_55_up_ko")));
			Steps.AddRange (speed);
			Steps.AddRange (brake);
			Steps.AddRange (land);
			Steps.AddRange (finish);
			
			SetStep (0);
		}
    }
}
