/*
 * Runs a storm mission with tanks at 0.6 and panel 3 locked out. After the welcome messages and a
 * thunder step, one step hides nine named display controls and turns on the second child of three
 * LCD panels, and four more messages follow. The landing stop then leads to finish. LateUpdate
 * jumps straight to finish if the landing stop is done while a main-event step is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0203 : Level_BaseSummaryMission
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

    /// <summary>
    /// Every panel index except 3 can be selected, and for 3 the override returns false.
    /// </summary>
    public override bool canSelectControlPanel(int index)
    {
        return index != 3;
    }

    protected override void Awake()
    {
        aircraftState = new ChallengerAircraftState();
        aircraftState.startTankLeft = 0.6f;
        aircraftState.startTankRight = 0.6f;
        aircraftState.startPotenza = 0.5f;
        startPanel = 5;

        base.Awake();

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome1")));


        // startPanel is already 5. This selects panel 5 again at this point, so it is shown even
        // if the player switched panels during the earlier messages.
        mainevent.Add(new LevelStep_Do(() =>
        {

            CurrentPanelIndex = 5;
        }));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome2")));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_welcome4")));
        mainevent.Add(new LevelStep_Thunder());

        mainevent.Add(new LevelStep_Do(() =>
        {         

            // Each entry is looked up by name, and the loop then reads gameObject from each one,
            // so every name must resolve to a control.
            SingleControlManager[] toCloseControls = new SingleControlManager[]
            
            {
                Manager.instance.getControl("5_01_ND_Radar"),
                Manager.instance.getControl("5_02_ND_MaskAndInfo"),

                Manager.instance.getControl("5_01_PFD_HorizontalDisplay"),
                Manager.instance.getControl("5_02_PFD_MaskAndInfo"),

                Manager.instance.getControl("2_01_HorizontalDisplay"),
                Manager.instance.getControl("2_01_MaskAndInfo"),

                Manager.instance.getControl("0_Radar"),
                Manager.instance.getControl("0_Speed"),
                Manager.instance.getControl("0_Altitude"),
            };
            foreach(SingleControlManager o in toCloseControls)
            {
                o.gameObject.SetActive(false);
            }

            // GetChild(1) is the second child of each LCD panel's transform, and Unity throws if a
            // panel has fewer than two children.
            Manager.instance.getControl("5_00_PFD_LCD_Panel").transform.GetChild(1).gameObject.SetActive(true);
            Manager.instance.getControl("5_00_ND_LCD_Panel").transform.GetChild(1).gameObject.SetActive(true);
            Manager.instance.getControl("2_00_LCD_Panel").transform.GetChild(1).gameObject.SetActive(true);


        }));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_thunder")));

        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia1")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia2")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia3")));
        mainevent.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_ansia4")));


        // This step is reached only after all main-event messages, but LateUpdate polls it during
        // the whole main phase.
        stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_23_stop"), mission.airport.Ident));
        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_23_finish1")));
        finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_23_finish2")));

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

        if (CurrentStep.levelPhaseID == (int)Phases.MAINEVENT && stopStep.isAccomplished())
        {
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
