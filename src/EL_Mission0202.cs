/*
 * Runs an icing mission at a -25 sea-level temperature. Awake queues the main-event, ice, stopping
 * and finish phases, and a delayed step turns on the aircraft's ice condition. While a main-event
 * step is current, LateUpdate lets the player skip ahead: to finish once the landing stop is done,
 * or to stopping plus finish once anti-ice is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0202 : Level_BaseSummaryMission
{
    LevelStep stopStep;
    LevelStep iceStep;

    public enum Phases
    {
        MAINEVENT,
        STOPPING,
        FINISH,
        ICE,
    }

    LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase ice = new LevelPhase((int)Phases.ICE);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState();
        aircraftState.startTankLeft = 0.9f;
        aircraftState.startTankRight = 0.9f;
        aircraftState.startPotenza = 0.5f;
        startPanel = 5;

        base.Awake();

        // Set after base.Awake, unlike the aircraft state fields, which are set before it.
        TempAtSeaLevel = -25;


        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_welcome1")));

        LevelStep step;
        // Add returns the step it added, which is how the delay on the next line is attached to
        // it.
        step = mainevent.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.ActiveAircraft.damageManager.IceCondition = true;
        }));
        step.delayFromStart = 2;
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_ice")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_ice1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_22_ice2")));
        mainevent.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_22_icepanel"), 4));

        // Kept for LateUpdate. In list order, this step is reached only after the last main-event
        // message.
        iceStep = ice.Add(new LevelStep_AntiIce_Ok(TextMessageEntity.CreateLocalized("msg_mss_22_antiice"), "4_AntiICE", "click0"));

        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_22_land"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_22_finish")));

        Steps.AddRange(mainevent);
        Steps.AddRange(ice);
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

        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }

        // Finishing anti-ice early drops the rest of the main phase and the ice step itself, and
        // keeps the landing stop and the finish.
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && iceStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
