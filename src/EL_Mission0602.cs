/*
 * Runs a take-off with damaged brakes and thrust reverser that ends with landing and stopping.
 * Awake places a net object at the airport and sets a near-zero brake power factor. It then queues
 * an intro that applies the damage, a take-off step, radio messages, a landing-and-stop step and
 * success. Each frame, LateUpdate can switch Steps to one of three lists: finish alone once
 * landing is accomplished, a try-stop list during take-off while fastSpeed is not accomplished, or
 * the full take-off list once it is. fastSpeed is never placed in Steps, so it is only read, never
 * played.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0602 : Level_BaseSummaryMission {
	public enum Phases {
		INTRO,
		TAKEOFF,
		TRY_STOP,
		SPEACH,
		LAND,
		FINISH
	};
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
	private LevelPhase speach = new LevelPhase((int)Phases.SPEACH);
	private LevelPhase tryStop = new LevelPhase((int)Phases.TRY_STOP);
	private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);
	
	private LevelStep landStep;
    private LevelStep fastSpeed;

	protected override void Awake() {
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling,false);
		
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;

		aircraftState.startPotenza = 0.0f;
		
		startPanel = 0;
		startView = 0;
		
		// This object uses the inverse of the scenario reverse flag. Its last argument gives it
		// the name Rete.
		worldAdditionalObjects.Add (new RW_AdditionalLevelObject(Master.currentPlayBox.mission.scenario.airportIdent,
			!Master.currentPlayBox.mission.scenario.reverse,
			new Vector3(0, 12.5f, 0),
			new Vector3(270, 0, 0),
			"Elements/Buildings/Rete",
			false, 1, true, "Rete"));

		
		base.Awake();

        // This is assigned after base.Awake, on ActiveAircraft.
        ActiveAircraft.FattorePotenzaFreni = 0.000001f; //Basso, ma impedisce la divisione per zero

		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_intro2")));

		intro.Add(new LevelStep_UseGearBrake());
		
		// The damage is applied only after the gear-brake step has finished, as a step of its own.
		intro.Add(new LevelStep_Do(delegate { //applica i danni
			Level.ActiveLevel.ActiveAircraft.damageManager.inversor.isCurrentyDamaged = true;
            Level.ActiveLevel.ActiveAircraft.damageManager.brake.isCurrentyDamaged = true;
		}));
		
		takeoff.Add (new LevelStep_TakeOff (TextMessageEntity.CreateLocalized ("msg_mss_62_brake"), 1000f, 300f,
			null,null,
			new TextMessagePool (7f,
				TextMessageEntity.CreateLocalized("msg_mss_62_brake_sola"),
				TextMessageEntity.CreateLocalized("msg_mss_62_brake_solb"))
			)); 

		// fastSpeed gets no message and a value of 30f, and it is not added to any phase.
		// LateUpdate only reads its isAccomplished result.
		fastSpeed = new LevelStep_ReachSpeed (null,30f);

		// The try-stop list is a separate ending with its own success message. It is reached only
		// through the LateUpdate rebuild.
		tryStop.Add (new LevelStep_ELLandingStopTutorial(null, Master.currentPlayBox.mission.scenario.airportIdent));
		tryStop.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_62_finish2")));

		speach.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_pain")));
		speach.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_radio")));
		speach.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_radio2")));
		speach.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_loop")));
		speach.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_all")));
		speach.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_62_net")));
		
		landStep = land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_62_desert"), Master.currentPlayBox.mission.scenario.airportIdent));
		
		finish.Add (new LevelStep_Success (TextMessageEntity.CreateLocalized ("msg_mss_62_finish")));
		
		Steps.AddRange (intro);
		Steps.AddRange (takeoff);
		Steps.AddRange (speach);
		Steps.AddRange (land);
		Steps.AddRange (finish);
    }

    // Update is called once per frame
    void LateUpdate() {

        // The three checks run in a fixed order within one frame, and each one stops the current
        // step and restarts at index 0. Example: landStep becomes accomplished while a SPEACH step
        // is current, so play jumps straight to finish. LAND, TRY_STOP and FINISH are left out of
        // this check, so it does not fire again once finish or try-stop is running.
        if (CurrentStep != null && CurrentStep.levelPhaseID != (int) Phases.LAND
			&& CurrentStep.levelPhaseID != (int) Phases.TRY_STOP
			&& CurrentStep.levelPhaseID != (int) Phases.FINISH
            && landStep.isAccomplished()) {
			
            Debug.Log("finito!");
			CurrentStep.Stop ();
			
			Steps = new List<LevelStep>();
			
			Steps.AddRange (finish);
			
			SetStep (0);		
		}

        // Example: a take-off step is current and fastSpeed is not accomplished, so Steps becomes
        // the two try-stop steps. The next check then restores takeoff, speach, land and finish
        // once fastSpeed reports accomplished during TRY_STOP.
        if (CurrentStep != null && CurrentStep.levelPhaseID == (int) Phases.TAKEOFF
            && !fastSpeed.isAccomplished()){
            Debug.Log("Rallento!");

            CurrentStep.Stop();

            Steps = new List<LevelStep>();

            Steps.AddRange(tryStop);

            SetStep(0);
        }

        if (CurrentStep != null && CurrentStep.levelPhaseID == (int)Phases.TRY_STOP
            && fastSpeed.isAccomplished()){
            Debug.Log("Riacellero!");
            CurrentStep.Stop();

            Steps = new List<LevelStep>();

            Steps.AddRange(takeoff);
            Steps.AddRange(speach);
            Steps.AddRange(land);
            Steps.AddRange(finish);

            SetStep(0);
        }

		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) {
			return;
		}

		if (isStallInProgress ()) {
			return;
		}


	}
}
