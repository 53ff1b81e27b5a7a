/*
 * Runs a low-fuel mission at RJBB with tanks at 0.05. Awake registers an extra scene object before
 * base.Awake, then queues eight welcome messages, the landing stop and the finish. StartMission
 * removes one ILS after the base has set the mission up. LateUpdate jumps to finish if the landing
 * stop is done during the main phase.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0204 : Level_BaseSummaryMission
{
    LevelStep stopStep;

    public enum Phases
    {
        MAINEVENT,
        STOPPING,
        FINISH,
    }

    LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        // Added before base.Awake. The arguments are the airport ident, a flag, a position 0.75 up
        // and 4000 along z, a second zero vector, and the resource path to load.
        worldAdditionalObjects.Add(new RW_AdditionalLevelObject(
            "RJBB",
            true,
            new Vector3(0, 0.75f, 4000),
            new Vector3(0, 0, 0),
            "Scene/Crash"));

        aircraftState = new ChallengerAircraftState();
        aircraftState.startTankLeft = 0.05f;
        aircraftState.startTankRight = 0.05f;
        aircraftState.startPotenza = 0.5f;
        startPanel = 5;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome4")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome5")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome6")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_welcome7")));


        // stopStep keeps a reference to this step so LateUpdate can test it.
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_24_stop"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_24_finish1")));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_24_finish2")));

        Steps.AddRange(mainevent);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);
    }

    public override void StartMission()
    {
        base.StartMission();
        // Runs after base.StartMission so the ILS objects exist. First() throws when no ILS has
        // runwayOrder 1; the parent of the match is destroyed with it.
        Object.Destroy(RW_ILS.AllILSs.Where(a => a.runwayOrder == 1).First().transform.parent.gameObject);
    }

    void LateUpdate()
    {
        if (CurrentStep == null)
            return;

        if (Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (isStallInProgress())
            return;

        // While a main-event message is current, a completed landing stop drops the remaining
        // messages and restarts the list at the first finish step.
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
