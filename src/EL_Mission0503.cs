/*
 * Scripts an in-flight failure lesson: after timed waits and intro messages, a step marks the
 * rudder as damaged at run time and explanatory messages follow. A landing-stop step at the
 * scenario airport then precedes success. Awake builds the four phases in order. LateUpdate only
 * runs the shared guards and never changes Steps.
 */
using UnityEngine;

public class EL_Mission0503 : Level_BaseSummaryMission {

	public enum Phases { INTRO, MAINEVENT, LAND, FINISH }
	
	private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    private LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    private LevelPhase land = new LevelPhase((int)Phases.LAND);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	protected override void Awake(){
        aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
        // The mission starts with startPotenza at 0.12, lower than the 0.18 used in mission 0501.
        aircraftState.startPotenza=0.12f;
		startPanel = 0;
		startView = 0;
		base.Awake ();



		intro.Add(new LevelStep_Wait(10f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_intro1")));
        intro.Add(new LevelStep_Wait(5f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_intro2")));
        intro.Add(new LevelStep_Wait(5f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_intro3")));

        // The damage is applied only when this step is reached, through the live aircraft's
        // damageManager, not through aircraftState before base.Awake. The intro therefore runs
        // with the rudder flag unset. damageAmount is set to -1 alongside the flag.
        mainevent.Add(new LevelStep_Do(delegate ()
        {
			Level.ActiveLevel.ActiveAircraft.damageManager.rudder.isCurrentyDamaged = true;
            Level.ActiveLevel.ActiveAircraft.damageManager.rudder.damageAmount = -1;
        }));	
		
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_broke")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_rudder")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_calma")));
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_ala")));					
		mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_53_memo")));	
		
        land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_53_land"), Master.currentPlayBox.mission.scenario.airportIdent));
        		
		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_53_finish")));
				
		Steps.AddRange (intro);
		Steps.AddRange (mainevent);
        Steps.AddRange(land);
		Steps.AddRange(finish);
	}
	
	void LateUpdate(){
		if(CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		if(isStallInProgress())
			return;

	}
}
