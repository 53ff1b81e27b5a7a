/*
 * Scripts a landing with a gear fault on the R340 near the airport looked up as "TNCM".
 * StartMission places the aircraft at the start coordinates and queues flap, gear-down and gear
 * repair steps, then landing, stopping and finish. Before the base class starts the mission, it
 * also marks the right gear as damaged in the damage manager. LateUpdate reroutes when the player
 * lands during the gear phase or reaches stopping without a completed landing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EL_Mission0003 : Level_BaseMission
{
    /// <summary>
    /// LateUpdate compares these by value: GEAR 0, ATTERRAGGIO 1, STOPPING 2, FINISH 3.
    /// </summary>
    public enum Phases { GEAR, ATTERRAGGIO, STOPPING, FINISH };
    private LevelStep stepAtterraggio;

    LevelPhase gear = new LevelPhase((int)Phases.GEAR);
    LevelPhase atterragio = new LevelPhase((int)Phases.ATTERRAGGIO);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void InstantiateControls()
    {
        base.InstantiateControls();
        CurrentPanelIndex = (int)AircraftComponent.ComponentCategory.FIFTH_PANEL;
    }

    protected override void Awake()
    {
        phaseDescriptions.Add("GEAR");
        phaseDescriptions.Add("ATTERRAGGIO");
        phaseDescriptions.Add("STOPPING");
        phaseDescriptions.Add("FINISH");

        Master.Aircraft = "R340";
        StartPotenza = 0.3f;
        StartSpeed = 100;
        MapStartLatitude = 18.04100f;
        MapStartLongitude = -63.10890f;
        StartLatitude = 18.020079f;
        StartLongitude = -63.274372f;
        StartRotationY = 85.0f;

        base.Awake();
    }

    public override void StartMission()
    {
        // StartX and StartZ are computed from the start latitude and longitude at run time; StartY
        // keeps the value it already has.
        Vector3 worldPos = RW_WorldManager.instance.WorldPositionFromCoords(StartLatitude, StartLongitude);

        StartX = worldPos.x;
        StartZ = worldPos.z;

        ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
        RW_Airport airport = RW_Main.getAirport("TNCM");

        this.InstantiateNavigationManager(airport, false, true);

        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_03_welcome")));

        gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_03_wind", 10.0f),"5_02_ND_MaskAndInfo", "EvidenceWind"));

        gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_03_panel1"), (int)AircraftComponent.ComponentCategory.SECOND_PANEL, false));

        gear.Add(new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_03_flap"), 35.0f, false, "2_Flaps", "down"));

        gear.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_03_gear"),"2_GearSwitch", "click0"));

        gear.Add(new LevelStep_GearRepair(TextMessageEntity.CreateLocalized("msg_mss_03_gearfail"), true, "2_GearSwitch", "clickr"));

        // A second repair step, without a tutorial control, that has delayFromStart set to 5.0.
        LevelStep repairRetry = gear.Add(new LevelStep_GearRepair(TextMessageEntity.CreateLocalized("msg_mss_03_gearfail2"), false));

        repairRetry.delayFromStart = 5.0f;

        stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_03_ok"), "TNCM"));

        ((LevelStep_ELLandingAirbaseTutorial)stepAtterraggio).tutorialControlName = "2_Rudder";
        ((LevelStep_ELLandingAirbaseTutorial)stepAtterraggio).tutorialVerb = "slider";

        stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_03_stop"), "TNCM"));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_03_finish")));

        // The gear starts out damaged on the right side, with both probabilities set to 1 and
        // numberOfAttemForRecovery set to 3.
        ActiveAircraft.damageManager.gear.isCurrentyDamaged = true;
        ActiveAircraft.damageManager.gear.numberOfAttemForRecovery = 3;
        ActiveAircraft.damageManager.gear.probability = 1;
        ActiveAircraft.damageManager.gear.recoverableProbability = 1;
        ActiveAircraft.damageManager.gearInvolved = DamagesManager.GearInvolved.Right;

        Steps.AddRange(gear);
        Steps.AddRange(atterragio);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);

        base.StartMission();
    }

    private void LateUpdate()
    {
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (this.isStallInProgress())
            return;

        // A landing completed while still in the gear phase drops the remaining gear steps and
        // jumps to a message, followed by the stopping and finish steps.
        if (CurrentStep.levelPhaseID == (int)Phases.GEAR && stepAtterraggio.isAccomplished())
        {
            Debug.Log("Atterraggio senza carello");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_03_landnogear")));

            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);
        }
        
        // The branch above does not return, so this check also runs in the same frame.
        if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished())
        {
            Debug.Log("Riparto dal takeoff");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();

            // Message and hint fields are changed on the saved step object, so the retried landing
            // shows the new text and no rudder hint.
            stepAtterraggio.message= TextMessageEntity.CreateLocalized("msg_mss_03_newland");

            ((LevelStep_ELLandingAirbaseTutorial)stepAtterraggio).tutorialControlName = null;
            ((LevelStep_ELLandingAirbaseTutorial)stepAtterraggio).tutorialVerb = null;
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);

        }
    }
}
