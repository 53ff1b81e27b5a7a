/*
 * Runs a wind-landing tutorial with tanks at 0.25 and power 0.55. The main phase shows panel 5
 * with the wind information highlighted, then panel 2 with the rudder slider, before the landing
 * stop and the finish. LateUpdate skips to finish if the landing stop is done while a main-event
 * step is current.
 */
using System.Collections.Generic;
using UnityEngine;

public class EL_Mission0300 : Level_BaseSummaryMission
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
        aircraftState.startTankLeft = 0.25f;
        aircraftState.startTankRight = 0.25f;
        aircraftState.startPotenza = 0.55f;
        startPanel = 5;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_welcome1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_welcome2")));


        mainevent.Add(new LevelStep_Do(() =>
        {
            // Forces panel 5 so the next step's control on that panel is showing, even if the
            // player changed panel during the welcome.
            CurrentPanelIndex = 5;
        }));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind"), "5_02_ND_MaskAndInfo", "EvidenceWind"));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind3")));

        mainevent.Add(new LevelStep_Do(() =>
        {
            // Switches to panel 2 before the step that points at the 2_Rudder control.
            CurrentPanelIndex = 2;
        }));


        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind4"), "2_Rudder", "slider"));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_wind5")));

        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_30_stop"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_30_finish1")));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_30_finish2")));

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

        // The finish list replaces every queued step, and playback restarts at index 0.
        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
