/*
 * Scripts a takeoff lesson: after a pause and intro messages, the player switches panels and moves
 * the flaps, starts all engines, takes off, raises gear and flaps, and passes a LevelStep_Wait(10)
 * before success. Awake builds the five phases and removes the aircraft's sonic-boom audio object.
 * LateUpdate keeps the sequence consistent with the takeoff step. Reaching the fly phase without
 * it sends the player back to takeoff, and completing it during the engine phase skips ahead to
 * takeoff.
 */
using UnityEngine;

public class EL_Mission0500 : Level_BaseSummaryMission {

	private LevelStep takeoffStep;
	
	public enum Phases { INTRO, ENGINEON, TAKEOFF, FLY, FINISH }
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase engineon = new LevelPhase((int)Phases.ENGINEON);
	private LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
	private LevelPhase fly = new LevelPhase((int)Phases.FLY);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	protected override void Awake(){
        Master.Aircraft = Master.currentPlayBox.mission.aircraft;
        aircraftState = new ChallengerAircraftState(false, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 0;
		startView = 1;
        StartFlap = 40;
        base.Awake ();
        // Transform.Find returns null when a child is missing. This line therefore requires the
        // active aircraft to have an Audios child holding Audio_sonicboom; otherwise reading
        // .gameObject throws.
        Destroy(ActiveAircraft.transform.Find("Audios").Find("Audio_sonicboom").gameObject);
        intro.Add(new LevelStep_Wait(2f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_50_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_50_intro2")));
		intro.Add (new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_panel2"), 2));
		intro.Add(new LevelStep_FlapsUp(TextMessageEntity.CreateLocalized("msg_mss_50_nose"),"2_Flaps", "down", new TextMessagePool(14, TextMessageEntity.CreateLocalized("msg_mss_50_nose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_nose_sol2"))));
		
		engineon.Add (new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_panel1"), 1));
		engineon.Add (new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_50_engineon")));

		takeoffStep = takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_50_fly"), 1850, 200));

		fly.Add (new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_50_gear")));		
		fly.Add (new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_closenose_panel2"), 2));
		fly.Add (new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_50_closenose"),35, false, "2_Flaps", "up", new TextMessagePool(14, TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol2"))));
		fly.Add (new LevelStep_Wait(10));		
		
		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_50_end")));

        Steps.AddRange(intro);
        Steps.AddRange(engineon);
        Steps.AddRange(takeoff);
		Steps.AddRange(fly);
		Steps.AddRange(finish);
	}
	
	void LateUpdate(){
		if(CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		if(isStallInProgress())
			return;
		
		// Both branches build the same list, takeoff + fly + finish = 1 + 4 + 1 = 6 steps, and
		// restart at index 0, the takeoff step. This branch catches a fly-phase step being current
		// while the takeoff step is not accomplished, and repeats the takeoff.
		if(CurrentStep.levelPhaseID == (int)Phases.FLY && !takeoffStep.isAccomplished()){
            CurrentStep.Stop();
            Steps = new System.Collections.Generic.List<LevelStep>();
            Steps.AddRange(takeoff);
			Steps.AddRange(fly);
			Steps.AddRange(finish);
			SetStep(0);
		}
		// Taking off before the engine phase finishes drops that phase's remaining steps. The
		// accomplished takeoff step is still placed first.
		if(CurrentStep.levelPhaseID == (int)Phases.ENGINEON && takeoffStep.isAccomplished()){
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			Steps.AddRange(takeoff);
	        Steps.AddRange(fly);
	        Steps.AddRange(finish);			
			SetStep(0);
		}
	}

}
