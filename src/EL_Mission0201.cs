/*
 * Runs a fuel-tank failure mission. Awake sets the aircraft's starting tanks and power, then
 * builds four phases, and only gear, stopping and finish are queued, in that order. During play, a
 * step empties the left tank and marks it damaged. Each frame, LateUpdate can replace the whole
 * step list: a landing stop done while still in the main phase jumps to finish, and both tanks at
 * zero switches to the nobenz phase, which has its own landing and success steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0201 : Level_BaseSummaryMission
{
    /// <summary>
    /// Kept so LateUpdate can poll the stopping phase's landing-stop step while a main-phase step
    /// is still current.
    /// </summary>
    LevelStep stopStep;

    public enum Phases
    {
        MAINEVENT,
        STOPPING,
        FINISH,
        NOBENZ,
    }

    /// <summary>
    /// Each phase is tagged with its enum value, and LateUpdate reads that tag back through
    /// CurrentStep.levelPhaseID to tell which phase is running.
    /// </summary>
    LevelPhase gear = new LevelPhase((int)Phases.MAINEVENT);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);
    LevelPhase nobenz = new LevelPhase((int)Phases.NOBENZ);

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState();
        aircraftState.startTankLeft = 0.9f;
        aircraftState.startTankRight = 0.9f;
        aircraftState.startPotenza = 0.5f;

        base.Awake();

        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_welcome")));
        // Zeroes only the left tank, so the both-tanks-empty check in LateUpdate stays false until
        // the right tank also runs out.
        gear.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.ActiveAircraft.fuelManager.leftQuantity = 0;
            Level.ActiveLevel.ActiveAircraft.damageManager.leftTank.isCurrentyDamaged = true;
        }));

        LevelStep step;
        step = gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_unluck")));
        step.delayFromStart = 2;

        gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_21_engine"), 1));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_tank")));
        gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_21_goback"), 4));
        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_resolv")));

        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_21_land"), mission.airport.Ident));

        finish.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.CurrentPanelIndex = 4;
        }));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_21_finish_1"), "4_FuelPanel", "EvidencePsiLeft"));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_2")));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_3")));

        // Nobenz is never queued in Awake. LateUpdate swaps it in when fuel runs out, and it
        // repeats the panel switch, landing stop and success of the normal ending.
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_empty")));
        nobenz.Add(new LevelStep_Do(() =>
        {
            Level.ActiveLevel.CurrentPanelIndex = 4;
        }));
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_empty1"), "4_FuelPanel", "EvidencePsiLeft"));
        nobenz.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_21_land1"), mission.airport.Ident));
        nobenz.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_21_finish_b_1")));
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_b_2")));
        nobenz.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_21_finish_b_3")));


        Steps.AddRange(gear);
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

        // If the landing stop reports done while a main-event step is current, the rest of the
        // briefing is dropped and the list is rebuilt with only the finish steps, starting at
        // index 0.
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }

        // Both quantities must be exactly 0. The phase guard keeps nobenz from being restarted on
        // every later frame once it is running.
        if(ActiveAircraft.fuelManager.leftQuantity == 0 && ActiveAircraft.fuelManager.rightQuantity == 0
            && CurrentStep.levelPhaseID != (int)Phases.NOBENZ)
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(nobenz);
            SetStep(0);
        }
    }
}
