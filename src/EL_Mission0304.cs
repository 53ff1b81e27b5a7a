/*
 * Uses the same three-phase structure as the other landing-stop lessons, but the aircraft starts
 * with its turn damage flag set and on panel 0. The main event is five messages with no timer. The
 * finish phase holds the success step plus one closing message. LateUpdate skips to the finish
 * phase when the landing-stop step is met during the main event.
 */
using UnityEngine;

public class EL_Mission0304 : Level_BaseSummaryMission {

    private LevelStep stopStep;

    public enum Phases { MAINEVENT, STOPPING, FINISH }
    private LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	protected override void Awake(){
        aircraftState = new ChallengerAircraftState(true, true);
		// The damage is set in the starting state ahead of base.Awake, rather than by a
		// LevelStep_Do later in the sequence.
		aircraftState.damageStatus.turn.isCurrentyDamaged = true;
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 0;
		base.Awake();		
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome")));
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome1")));
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_welcome3")));		
        mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_left")));

        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_34_stop"), mission.airport.Ident));
				
		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_34_finish1")));
		finish.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_34_finish2")));
		
		Steps.AddRange (mainevent);
		Steps.AddRange (stopping);
		Steps.AddRange (finish);
	}

    void LateUpdate()
    {
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;
        if (isStallInProgress())
            return;
		
        // When this shortcut fires, the rebuilt list has two steps, the success step and then
        // finish2, starting at index 0.
        if ((CurrentStep.levelPhaseID == (int)Phases.MAINEVENT) && stopStep.isAccomplished())
        {
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			Steps.AddRange(finish);			
			SetStep (0);
		}
		
	}
	
}
