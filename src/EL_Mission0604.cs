/*
 * Runs a scripted landing mission. Awake sets a quarter tank on each side and the start panel and
 * view, runs the base setup, then fills three phases: intro messages, a land-and-stop step and a
 * success step. Midway through the intro, one step turns on the aircraft's ice condition.
 * LateUpdate checks whether the landing step is done while the intro is still current. If it is,
 * LateUpdate shows the stop-zone detector, stops the intro and swaps the whole step list for the
 * finish phase alone.
 */
using System.Collections.Generic;

public class EL_Mission0604 : Level_BaseSummaryMission
{
    public enum Phases
    {
        INTRO,
        LAND,
        FINISH
    }

    /// <summary>
    /// Each phase carries its Phases value as its id, which lets LateUpdate tell from
    /// CurrentStep.levelPhaseID which phase is playing.
    /// </summary>
    LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    LevelPhase land = new LevelPhase((int)Phases.LAND);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    /// <summary>
    /// Kept as a field so LateUpdate can poll the landing step while intro steps are still the
    /// current ones.
    /// </summary>
    LevelStep landStep;
    
    protected override void Awake()
    {
        // aircraftState has to be set before base.Awake, because the summary base class copies its
        // start power, speed, gear and tank levels during Awake.
        this.aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
        this.aircraftState.startTankLeft = 0.25f;
        this.aircraftState.startTankRight = 0.25f;
        this.startPanel = 0;
        this.startView = 0;
        
        base.Awake();

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro2")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro3")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro4")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro5")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro6")));

        // delayFromStart is set to 2 on this step. It sets IceCondition on the active aircraft's
        // damage manager between the sixth and seventh intro messages.
        LevelStep step = intro.Add(new LevelStep_Do(() => Level.ActiveLevel.ActiveAircraft.damageManager.IceCondition = true)); step.delayFromStart = 2;

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro7")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro8")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro9")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro10")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro11")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro12")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro13")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_64_intro14")));
        
        landStep = land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_64_land"), Master.currentPlayBox.mission.scenario.airportIdent, null));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_64_finish")));

        // Play order follows these AddRange calls: every intro step, then the landing step, then
        // the success step.
        Steps.AddRange(intro);
        Steps.AddRange(land);
        Steps.AddRange(finish);
    }

    void LateUpdate()
    {
        // Lets a player who lands and stops during the intro skip the remaining messages. The null
        // check covers moments with no active step.
        if (CurrentStep != null && CurrentStep.levelPhaseID == (int)(Phases.INTRO) && landStep.isAccomplished())
        {
            StopZoneDetector.zoneDetector.Show();

            CurrentStep.Stop();

            // A fresh list holding only the finish phase puts the success step at index 0, so
            // SetStep(0) jumps straight to it and skips the rest of the intro and the land phase.
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }

        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

        if (isStallInProgress())
            return;
    }
}
