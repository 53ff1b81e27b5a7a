/*
 * Scripts a takeoff from the airport chosen in Awake, then a passenger emergency played through
 * audio clips, fuel drained from the left and right tanks, and a landing and stop back at the same
 * airport. Awake stores the airport returned by SetupForAirport. StartMission needs it for the
 * takeoff tag, navigation and the landing and stopping steps, so Awake must have run first.
 * LateUpdate handles a landing made before the fuel steps finish, and a stop reached without a
 * completed landing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EL_Mission0004 : Level_BaseMission
{
    /// <summary>
    /// LateUpdate compares these numerically: STARTING 0, MALATO 1, DEFUEL_OK 2, ATTERRAGGIO 3,
    /// STOPPING 4, FINISH 5.
    /// </summary>
    public enum Phases { STARTING, MALATO, DEFUEL_OK, ATTERRAGGIO, STOPPING, FINISH };

    private LevelStep stepAtterraggio;
    /// <summary>
    /// Set in Awake and read in StartMission; it is null until Awake has run.
    /// </summary>
    private RW_Airport airport;

    LevelPhase starting = new LevelPhase((int)Phases.STARTING);
    LevelPhase malato = new LevelPhase((int)Phases.MALATO);
    LevelPhase defuel_ok = new LevelPhase((int)Phases.DEFUEL_OK);
    LevelPhase atterragio = new LevelPhase((int)Phases.ATTERRAGGIO);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake()
    {
        phaseDescriptions.Add("STARTING");
        phaseDescriptions.Add("MALATO");
        phaseDescriptions.Add("DEFUEL_OK");
        phaseDescriptions.Add("ATTERRAGGIO");
        phaseDescriptions.Add("STOPPING");
        phaseDescriptions.Add("FINISH");

        Master.Aircraft = "R340";
        StartPotenza = 0.0f;
        StartSpeed = 0.0f;

        airport = SetupForAirport("Tutorial 5", "LXGB");

        base.Awake();
    }

    public override void StartMission()
    {
        setOverTakeoffTag(airport.Ident);
        InstantiateNavigationManager(airport, true, true);

        //INIZIO PARTENZA
        starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_welcome")));

        starting.Add (new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_04_takeoff"), 600.0f));

        //FINE PARTENZA

        // MALATO
        LevelStep aid = malato.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_aid")));

        // Each emergency message is tied to an audio clip with its own delay: 10.0 after "sick",
        // 12.0 after "sick_mayday".
        aid.audioClipName = "sick";
        aid.delayFromAudioClip = 10.0f;
        LevelStep sickMayday = malato.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_controltower")));
        sickMayday.audioClipName = "sick_mayday";
        sickMayday.delayFromAudioClip = 12.0f;


        malato.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_04_panel4"), (int)AircraftComponent.ComponentCategory.FOURTH_PANEL, false ));
        malato.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_fuelgauge"),"4_FuelPanel" , "EvidenceQty"));
        // Two defuel steps, each taking 0.5 as an argument, run for the left tank and then the
        // right, with a highlighted asymmetry message between them.
        malato.Add(new LevelStep_Defuel(TextMessageEntity.CreateLocalized("msg_mss_04_defuel"),FuelManager.TankPosition.Left,0.5f));
        malato.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_asy"), "4_FuelPanel", "EvidenceAsy"));
        malato.Add(new LevelStep_Defuel(TextMessageEntity.CreateLocalized("msg_mss_04_defuel_r"),FuelManager.TankPosition.Right,0.5f));
        defuel_ok.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_defuel_ok")));
        atterragio.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_04_panel5"), (int)AircraftComponent.ComponentCategory.FIFTH_PANEL, false));

        stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_04_land"), airport.Ident));

        stopping.Add(new LevelStep_InversoriTutorial(TextMessageEntity.CreateLocalized("msg_mss_04_stop"), airport.Ident));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_04_finish")));

        Steps.AddRange(starting);
        Steps.AddRange(malato);
        Steps.AddRange(defuel_ok);
        Steps.AddRange(atterragio);
        Steps.AddRange(stopping);
        Steps.AddRange(finish);

        base.StartMission();

        // Runs after base.StartMission, with the same airport ident.
        this.ShowInAppPush(airport.Ident);  
    }

    private void LateUpdate()
    {
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (this.isStallInProgress())
            return;

        // Given the enum values, this matches only MALATO (1). Landing during the emergency steps,
        // before DEFUEL_OK, skips the remaining fuel steps and goes to a message, then stopping
        // and finish.
        if (CurrentStep.levelPhaseID > (int)Phases.STARTING && CurrentStep.levelPhaseID < (int)Phases.DEFUEL_OK && stepAtterraggio.isAccomplished())
        {
            Debug.Log("Atterraggio senza finire la parte precedente");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_landnofuel")));

            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);

        }

        // Neither branch returns, so this also runs in the same frame. Reaching stopping without a
        // completed landing adds a retry message in front and repeats the landing phase.
        if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished())
        {
            Debug.Log("Riparto dal takeoff");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_04_newland")));

            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);

        }
    }
}
