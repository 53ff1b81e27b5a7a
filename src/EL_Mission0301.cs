/*
 * Runs a timed engine-start and takeoff mission. A main-phase step starts a 300 timer. The player
 * must start all engines, take off and complete the fly-from step before it runs out, or
 * MissionTimeOut ends the game. LateUpdate jumps to finish once the fly-from step is done during
 * the main phase. It also inserts one reminder message when the remaining time drops under 60 and
 * another under 10.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0301 : Level_BaseSummaryMission
{
    LevelStep takeoffStep;

    public enum Phases
    {
        MAINEVENT,
        TAKEOFF,
        FINISH,
    }

    LevelPhase mainevent = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    /// <summary>
    /// One-shot flags, so each reminder is inserted at most once per mission.
    /// </summary>
    bool sollecitoTimeout60 = false;
    bool sollecitoTimeout10 = false;

    public override void MissionTimeOut()
    {
        GameOver(Localization.Get("msg_mss_31_timeout"));
    }

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState(false, false);
        aircraftState.setEfficencyForAllEngines(0.99f);
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        startPanel = 1;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome1")));

        mainevent.Add(new LevelStep_Do(() =>
        {
            // Until this step runs, the null check on missionTimer in LateUpdate keeps both
            // reminders off.
            Level.ActiveLevel.ActivateTimer(300);
        }));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_welcome4")));
        mainevent.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_31_engineon")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_engine")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_engine1")));


        takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_31_takeoff"), 500));
        // Kept for LateUpdate. It is the second step of the takeoff phase.
        takeoffStep = takeoff.Add(new LevelStep_FlyFrom(TextMessageEntity.CreateLocalized("msg_mss_31_takeoffinfo"), 29632));


        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_31_finish1")));

        Steps.AddRange(mainevent);
        Steps.AddRange(takeoff);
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

        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && takeoffStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }

        // The reminder is inserted at the current step's index and playback restarts there. For
        // example, with the current step at 7, the message takes index 7 and the interrupted step
        // moves to 8, right after it.
        if (!sollecitoTimeout60 && missionTimer != null && missionTimer.getResidualTime() < 60)
        {
            // IndexOf returns -1 if CurrentStep is not in Steps, and Insert then throws.
            int actualindex = Steps.IndexOf(CurrentStep);            
            CurrentStep.Stop();
            Steps.Insert(actualindex, new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_timeout_sol_60")));
            SetStep(actualindex);
            sollecitoTimeout60 = true;
        }

        if (!sollecitoTimeout10 && missionTimer != null && missionTimer.getResidualTime() < 10)
        {
            int actualindex = Steps.IndexOf(CurrentStep);
            CurrentStep.Stop();
            Steps.Insert(actualindex, new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_31_timeout_sol_10")));
            SetStep(actualindex);
            sollecitoTimeout10 = true;
        }
    }
}
