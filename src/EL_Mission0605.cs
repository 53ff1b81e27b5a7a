/*
 * Runs a scripted engine-failure mission. Awake sets a quarter tank on each side and starts on
 * panel 1, runs the base setup, then adds extra mass to the fuel manager. The intro plays messages
 * and a take-off step. It then fires engines 1, 2 and 3 together, asks for a throttle reduction,
 * switches to panel 0 and damages engine 0. A land-and-stop step and a success step follow.
 * LateUpdate never changes the step list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0605 : Level_BaseSummaryMission
{
    public enum Phases
    {
        INTRO,
        LAND,
        FINISH
    }

    LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    LevelPhase land = new LevelPhase((int)Phases.LAND);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    LevelStep speedStep;
    
    protected override void Awake()
    {
        // Must come before base.Awake, which reads aircraftState to set start power, speed, gear
        // and fuel.
        this.aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, false);
        this.aircraftState.startTankLeft = 0.25f;
        this.aircraftState.startTankRight = 0.25f;
        this.startPanel = 1;
        this.startView = 0;
        
        base.Awake();

        // Placed after base.Awake, so it acts on the ActiveAircraft that the base setup prepared.
        ActiveAircraft.fuelManager.extraMass = 250000;

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro2")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro3")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro4")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_intro5")));
        // The engine fire below only runs after this take-off step ends. Its two numeric arguments
        // are passed as given.
        intro.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_65_5000"), 1000, 1524));

        intro.Add(new LevelStep_Do(delegate()
        {
            // The indexes are written as 4 minus n: 4 - 3 = 1, 4 - 2 = 2, 4 - 1 = 3. Each gets
            // FireEngine(0.15f), and engine 0 is left for the later step.
            Level.ActiveLevel.ActiveAircraft.goEngineManager[4 - 3].FireEngine(0.15f);
            Level.ActiveLevel.ActiveAircraft.goEngineManager[4 - 2].FireEngine(0.15f);
            Level.ActiveLevel.ActiveAircraft.goEngineManager[4 - 1].FireEngine(0.15f);
        }));

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_65_engBroke")));
        // Throttle-down step with 0.9 as its level. Its TextMessagePool is built with 14 and two
        // alternative hint texts.
        intro.Add(new LevelStep_ELThrottleDown(TextMessageEntity.CreateLocalized("msg_mss_65_engOne"), 0.9f, new TextMessagePool(14,TextMessageEntity.CreateLocalized("msg_mss_65_engOne_sol_a"),TextMessageEntity.CreateLocalized("msg_mss_65_engOne_sol_b"))));
        intro.Add(new LevelStep_Do(delegate()
        {
            // Returns the view to panel 0, since the mission began on panel 1. Then 4 - 4 = 0
            // selects engine 0 for BrokeEngine(0.001f).
            Level.ActiveLevel.CurrentPanelIndex = 0;
            Level.ActiveLevel.ActiveAircraft.goEngineManager[4 - 4].BrokeEngine(0.001f);
        }));

        land.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_65_land"), Master.currentPlayBox.mission.scenario.airportIdent, null));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_65_finish")));

        // Steps play in the order added: intro, land, finish.
        Steps.AddRange(intro);
        Steps.AddRange(land);
        Steps.AddRange(finish);
    }

    void LateUpdate()
    {
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

        if (isStallInProgress())
            return;
    }
}
