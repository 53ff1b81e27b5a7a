/*
 * Sets up a landing-stop lesson in three phases: welcome messages followed by five further
 * messages, then a landing-stop step at the mission airport, then a success step. Awake also
 * adjusts the scene fog around the base setup. LateUpdate jumps to the finish phase if the landing
 * stop is achieved while the main event is still current.
 */
using UnityEngine;

public class EL_Mission0305 : Level_BaseSummaryMission {

    private LevelStep stopStep;

    public enum Phases { MAINEVENT, STOPPING, FINISH }
    private LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	protected override void Awake(){
        // The lower density of 0.001 is in effect only while base.Awake runs. The assignment after
        // base.Awake raises it tenfold to 0.01, which is the value the mission keeps.
        RenderSettings.fogDensity = 0.001f;
        aircraftState = new ChallengerAircraftState(true, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 5;
		base.Awake();		
        RenderSettings.fogDensity = 0.01f;
        mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome")));
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome1")));
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_welcome2")));				
		
		mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf1")));
        mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf2")));        				
        mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf3")));
        mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf4")));
        mainevent.Add (new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_35_sf5")));		

        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_35_stop"), mission.airport.Ident));
				
		finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_35_finish1")));
		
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
		
        // The stop step is checked here even though it sits after the main event in Steps, so
        // meeting it early skips the remaining main-event messages.
        if ((CurrentStep.levelPhaseID == (int)Phases.MAINEVENT) && stopStep.isAccomplished())
        {
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			Steps.AddRange(finish);			
			SetStep (0);
		}
		
	}
	
}
