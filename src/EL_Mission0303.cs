/*
 * Runs a scripted lesson in three phases: welcome and smoke messages with a 2*60 timer started
 * partway through, then a landing-stop step at the mission airport, then a success step. Awake
 * builds each phase and joins them into Steps in phase order. LateUpdate watches the landing-stop
 * step every frame and jumps straight to the finish phase if that step is met early.
 * MissionTimeOut passes a collision name to the active aircraft.
 */
using UnityEngine;

public class EL_Mission0303 : Level_BaseSummaryMission {

    private LevelStep stopStep;


    public enum Phases {MAINEVENT, STOPPING, FINISH}	
    private LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);



public override void MissionTimeOut(){
ActiveAircraft.Collisione("fuococabina");
		return;
}



	
	protected override void Awake(){
aircraftState = new ChallengerAircraftState(true, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 5;
		base.Awake();		
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_welcome")));
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_welcome1")));
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_welcome2")));				
		
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke")));
		mainevent.Add (new LevelStep_Do(delegate () {
			Level.ActiveLevel.ActivateTimer(2*60);
		}));
		
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke1")));	
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke2")));	
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke3")));			
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_33_smoke4")));	


		stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized ("msg_mss_33_stop"), mission.airport.Ident));	

				
		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_33_finish1")));
		
		Steps.AddRange (mainevent);
		Steps.AddRange (stopping);
		Steps.AddRange (finish);
	}
	

	
	void LateUpdate(){
		if(CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		if(isStallInProgress())
			return;
		
		// This is a shortcut for when the landing-stop step reports success while a main-event
		// step is still current. The rest of the main event and the stopping phase are dropped by
		// replacing Steps with a list that holds only the finish phase. Index 0 is then selected,
		// which is the LevelStep_Success.
		if(CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished()){
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			Steps.AddRange(finish);			
			SetStep(0);
		}
		
	}
	
}
