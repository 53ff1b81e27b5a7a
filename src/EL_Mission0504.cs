/*
 * Scripts a takeoff-roll failure lesson: intro messages, a speed step, then a step that deflates a
 * wheel, followed by two takeoff steps, explanatory messages, a landing-stop step and success.
 * LateUpdate lets the player skip the intro. Once the speed step is met while an intro step is
 * current, the sequence restarts from the deflate phase.
 */
using UnityEngine;

public class EL_Mission0504 : Level_BaseSummaryMission {

    private LevelStep speedStep;


    public enum Phases { INTRO, SPEED, DEFLATE, SPIEGA, LAND, FINISH }
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    private LevelPhase speed = new LevelPhase((int)Phases.SPEED);
    private LevelPhase deflate = new LevelPhase((int)Phases.DEFLATE);
	private LevelPhase spiega = new LevelPhase((int)Phases.SPIEGA);
	private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	protected override void Awake(){
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 1;
		startView = 0;
		base.Awake ();
		
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_intro1")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_intro2")));

        // This step is kept in speedStep so LateUpdate can check it while the intro is still
        // current.
        speedStep = speed.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_54_takeoff"), 50));

        // The deflated-wheel flag is set on the live aircraft when this step runs, right after the
        // speed step.
        deflate.Add(new LevelStep_Do(delegate ()
        {
            Level.ActiveLevel.ActiveAircraft.damageManager.wheelDeflated.isCurrentyDamaged = true;
        }));
        // This takeoff step has no message, and its 1 and 10 arguments differ from the later
        // takeoff step's 1000 and 300.
        deflate.Add(new LevelStep_TakeOff(null, 1, 10));
		deflate.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_detriti")));
        deflate.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_54_deflate"), 1000 ,300));
		
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_turn")));	
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_tempo")));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_norun")));
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_slow")));		
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_speed")));		
		spiega.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_54_vs")));		
		
        land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_54_go"), Master.currentPlayBox.mission.scenario.airportIdent));
    
		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_54_finish")));
		
        
		Steps.AddRange (intro);
        Steps.AddRange(speed);
        Steps.AddRange(deflate);
		Steps.AddRange(spiega);
		Steps.AddRange(land);
		Steps.AddRange(finish);
	}
	
	void LateUpdate(){

        // This check runs before the message and stall guards, so the skip can happen even while a
        // message is being processed; that is why it tests CurrentStep for null itself. The
        // rebuilt list is deflate 4 + spiega 6 + land 1 + finish 1 = 12 steps, starting at the
        // LevelStep_Do that deflates the wheel.
        if (CurrentStep != null && CurrentStep.levelPhaseID == (int)Phases.INTRO && speedStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new System.Collections.Generic.List<LevelStep>();
			Steps.AddRange (deflate);
			Steps.AddRange (spiega);
			Steps.AddRange (land);
			Steps.AddRange (finish);			
			SetStep (0);
		}
		
		// Nothing follows these guards, so they have no effect on the shortcut above.
		if(CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		if(isStallInProgress())
			return;

	}
}
