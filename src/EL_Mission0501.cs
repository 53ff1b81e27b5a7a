/*
 * Scripts a high-speed lesson in seven phases. The player throttles up and reaches two speed
 * targets, completes a LevelStep_UseInversor step and a LevelStep_FlyTo step, and prepares to land
 * with panel, flaps, brake and gear steps. The player then stops at the scenario airport and
 * succeeds. Awake builds the phases and keeps references to the throttle step and the first speed
 * step. LateUpdate uses these to send the player back to the power phase with a different prompt
 * if the first speed target was not met.
 */
using UnityEngine;

public class EL_Mission0501 : Level_BaseSummaryMission {

    private LevelStep stepStop;
    private LevelStep stepUltrasonic;
    private LevelStep newFastSpeed;
	
	public enum Phases { INTRO, POWER, INVERSOR, FLYTO, PREPARELAND, STOP, FINISH}
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
	private LevelPhase power = new LevelPhase((int)Phases.POWER);
    private LevelPhase inversor = new LevelPhase((int)Phases.INVERSOR);
    private LevelPhase flyto = new LevelPhase((int)Phases.FLYTO);
	private LevelPhase prepareLand = new LevelPhase((int)Phases.PREPARELAND);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOP);    
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	protected override void Awake(){
        aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		aircraftState.startPotenza = 0.18f;
		startPanel = 0;
		startView = 0;
		StartFlap = 40;
		base.Awake ();

		intro.Add(new LevelStep_Wait(2f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_51_intro1")));
		
        // This step is kept in newFastSpeed because LateUpdate swaps its message on a retry. The
        // TextMessagePool supplies two extra messages for it.
        newFastSpeed = power.Add(new LevelStep_ELThrottleUp(TextMessageEntity.CreateLocalized("msg_mss_51_power"), 0.999f, "0_Throttle", "up", new TextMessagePool(14, TextMessageEntity.CreateLocalized("msg_mss_51_power_sol1"), TextMessageEntity.CreateLocalized("msg_mss_51_power_sol2"))));
        // This step is kept in stepUltrasonic because LateUpdate checks it to decide whether the
        // power phase must be repeated.
        stepUltrasonic = power.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_51_wow"), 345));
        power.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_51_bang")));
        power.Add(new LevelStep_ReachSpeed(TextMessageEntity.CreateLocalized("msg_mss_51_fast"),480,null,null,new TextMessagePool(14, TextMessageEntity.CreateLocalized("msg_mss_51_power_sol2"), TextMessageEntity.CreateLocalized("msg_mss_51_fast"))));

        inversor.Add(new LevelStep_UseInversor(TextMessageEntity.CreateLocalized("msg_mss_51_inversori"), (float)346.000));
        flyto.Add(new LevelStep_FlyTo(TextMessageEntity.CreateLocalized("msg_mss_51_to"), (float)18057));
        prepareLand.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_51_panel2"), 2));
		prepareLand.Add(new LevelStep_FlapsUp(TextMessageEntity.CreateLocalized("msg_mss_51_nose"),"2_Flaps", "down"));
	    prepareLand.Add(new LevelStep_Speed(TextMessageEntity.CreateLocalized("msg_mss_51_break"),"2_SimpleBrakeBR", "down"));
		prepareLand.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_51_gear"), "2_GearSwitch", "click0"));

        stepStop = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_51_landinfo"), Master.currentPlayBox.mission.scenario.airportIdent));
        
		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_51_end")));
		

		
		Steps.AddRange (intro);
		Steps.AddRange (power);
        Steps.AddRange (inversor);
        Steps.AddRange(flyto);
		Steps.AddRange(prepareLand);
        Steps.AddRange(stopping);		
		Steps.AddRange (finish);
	}
	
	void LateUpdate(){
		if(CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		if(isStallInProgress())
			return;

        // This branch fires if an inversor-phase step is current but the 345 speed step was never
        // accomplished. The current step is stopped and Steps is rebuilt without the intro: power
        // 4 + inversor 1 + flyto 1 + prepareLand 4 + stopping 1 + finish 1 = 12 steps, starting at
        // the throttle step.
        if (CurrentStep.levelPhaseID == (int)Phases.INVERSOR && !stepUltrasonic.isAccomplished())
        {
			CurrentStep.Stop();
	        // The message change is made on the same step object that the rebuilt list reuses. The
	        // retry therefore shows the redo text, and that text stays in place for any later
	        // retry.
	        newFastSpeed.message = TextMessageEntity.CreateLocalized("msg_mss_51_power_redo");
            Steps = new System.Collections.Generic.List<LevelStep>();
	        Steps.AddRange(power);
            Steps.AddRange(inversor);
            Steps.AddRange(flyto);
	        Steps.AddRange(prepareLand);
            Steps.AddRange(stopping);		
	        Steps.AddRange(finish);
			SetStep(0);
		}	
	}
}
