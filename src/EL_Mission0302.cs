/*
 * Runs an airbrake-failure mission. The air brake is marked damaged in the starting state, with
 * power 0.85, speed 200 and tanks at 0.25. After the welcome messages, a step waits for the
 * failure, and then the landing stop and the finish follow. LateUpdate skips to finish if the
 * landing stop is done during the main phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0302 : Level_BaseSummaryMission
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
        aircraftState = new ChallengerAircraftState();
        // The damage is set on the state object before base.Awake, along with the other starting
        // values.
        aircraftState.damageStatus.airBrake.isCurrentyDamaged = true;
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        aircraftState.startPotenza = 0.85f;
        aircraftState.startSpeed = 200;
        startPanel = 0;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_welcome1")));
        mainevent.Add(new LevelStep_WaitAirbrakeFail(TextMessageEntity.CreateLocalized("msg_mss_32_airbrake")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_32_airbrake2")));


        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_32_stop"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_32_finish1")));

        Steps.AddRange(mainevent);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);
    }

    void LateUpdate()
    {
        if (CurrentStep == null)
            return;

        if (Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (isStallInProgress())
            return;

        // A completed landing stop while a main-event step is current discards the rest and starts
        // the finish list at index 0.
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
