/*
 * Scripts an in-flight engine failure on the R340: engine damage steps, restart attempts, then
 * alignment, landing and stopping at the airport looked up as "TNCM". StartMission fills six
 * LevelPhase lists and queues all of them except FIRE, which is held aside. LateUpdate compares
 * the current step's phase ID with the accomplished state of saved steps. On a mismatch it stops
 * the current step, rebuilds Steps from the phase lists and restarts at index 0. The checks run in
 * a fixed order and the first two return, so an unfinished fire step takes precedence over
 * everything else.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EL_Mission0002 : Level_BaseMission
{
    /// <summary>
    /// LateUpdate compares these values with &lt; and &gt;, so MOTORE 0 through FINISH 4 follow
    /// mission order, while FIRE is 5 and compares above STOPPING.
    /// </summary>
    public enum Phases { MOTORE, ALLINEAMENTO, ATTERRAGGIO, STOPPING, FINISH, FIRE };
    /// <summary>
    /// Saved steps that LateUpdate polls for isAccomplished, including after Steps has been
    /// rebuilt.
    /// </summary>
    private LevelStep stepAllineamento;
    private LevelStep stepAtterraggio;
    private LevelStep stepFire;
    private LevelStep stepMotoreRotto;

    /// <summary>
    /// Each phase list is filled once in StartMission and reused in every rebuild of Steps.
    /// </summary>
    LevelPhase motore = new LevelPhase((int)Phases.MOTORE);
    LevelPhase allineamento = new LevelPhase((int)Phases.ALLINEAMENTO);
    LevelPhase atterragio = new LevelPhase((int)Phases.ATTERRAGGIO);
    LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
    LevelPhase finish = new LevelPhase((int)Phases.FINISH);
    LevelPhase fire = new LevelPhase((int)Phases.FIRE);

    protected override void InstantiateControls()
    {
        base.InstantiateControls();
        Manager.instance.showPanelSelector(false, true);
    }

    protected override void Awake()
    {
        phaseDescriptions.Add("MOTORE");
        phaseDescriptions.Add("ALLINEAMENTO");
        phaseDescriptions.Add("ATTERRAGGIO");
        phaseDescriptions.Add("STOPPING");
        phaseDescriptions.Add("FINISH");
        phaseDescriptions.Add("FIRE");

        Master.Aircraft = "R340";
        StartPotenza = 0.4f;
        StartSpeed = 200;

        MapStartLatitude = 18.04100f;
        MapStartLongitude = -63.10890f;
		
        StartLatitude = 18.241001f;
        StartLongitude = -63.3089f;
		
        StartRotationY = 160.0f;

        base.Awake();
    }

    public override void StartMission()
    {
        RW_Airport airport = RW_Main.getAirport("TNCM");

        this.InstantiateNavigationManager(airport, false, true);

        motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_welcome")));

        motore.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Stop));

        motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_damage")));

        motore.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_panel1"), (int)AircraftComponent.ComponentCategory.FIRST_PANEL, false));

        motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_engineprob")));

        motore.Add(new LevelStep_EngineOneStart(TextMessageEntity.CreateLocalized("msg_mss_02_enginetryon"), 2));

        motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok1")));

        motore.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Stop,0.01f));

        motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_damag1")));

        motore.Add(new LevelStep_EngineOneStart(TextMessageEntity.CreateLocalized("msg_mss_02_enginetryon1"), 2));

        motore.Add(new LevelStep_EngineDown(TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok2"), 2,0.3f,"1_Engine3", "down",
            new TextMessagePool(15f,
                TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok2_sola"),
                TextMessageEntity.CreateLocalized("msg_mss_02_engine_ok2_solb"))
            ));

        motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_lowpow")));

        motore.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_prepland")));

        allineamento.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_panel2"), (int)AircraftComponent.ComponentCategory.FIFTH_PANEL, false));

        // Add returns the step it added, so the alignment step is captured in the same expression.
        stepAllineamento = allineamento.Add(new LevelStep_ELAlignForLanding(TextMessageEntity.CreateLocalized("msg_mss_02_align"), "5_02_ND_MaskAndInfo", "Evidence",new TextMessagePool(24f,
            TextMessageEntity.CreateLocalized("msg_mss_02_align_sol_a"),
            TextMessageEntity.CreateLocalized("msg_mss_02_align_sol_b")
            )));

        atterragio.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_align_ok"), (int)AircraftComponent.ComponentCategory.SECOND_PANEL, false));

        atterragio.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_02_prepare")));

        stepAtterraggio=atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_02_pfd"), "TNCM"));

        stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_02_landed"), "TNCM"));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_02_finish")));

        fire.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_fire")));

        fire.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_02_fire_panel1"), (int)AircraftComponent.ComponentCategory.FIRST_PANEL, false));

        stepFire=fire.Add(new LevelStep_EngineFire(TextMessageEntity.CreateLocalized("msg_mss_02_fire_fireoff"),2));

        // Created without being added to any phase list; LateUpdate polls it directly.
        stepMotoreRotto=new LevelStep_EngineBroked(2);

        // FIRE is left out here and enters Steps only through LateUpdate.
        Steps.AddRange(motore);
        Steps.AddRange(allineamento);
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

        // While this holds, the return below skips every later check.
        if (!stepFire.isAccomplished())
        {
            Debug.Log("A fuoco!");
            // Once the list starts with the fire steps, the current phase is FIRE, so later frames
            // only return and do not rebuild again. After the fire steps, the sequence resumes at
            // alignment and skips whatever is left of MOTORE.
            if (CurrentStep.levelPhaseID != (int)Phases.FIRE)
            {
                CurrentStep.Stop();
                Steps = new List<LevelStep>();
                Steps.AddRange(fire);
                Steps.AddRange(allineamento);
                Steps.AddRange(atterragio);
                Steps.AddRange(stopping);
                Steps.AddRange(finish);
                SetStep(0);
            }

            return;
        }

        // Matches only during MOTORE (0).
        if (!stepMotoreRotto.isAccomplished() && CurrentStep.levelPhaseID <(int)Phases.ALLINEAMENTO)
        {
            Debug.Log("rotto!");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            LevelStep stepRotto = new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_02_brokeengine"));
            // Tagged ALLINEAMENTO rather than MOTORE so the < ALLINEAMENTO test above does not
            // match the new first step and rebuild again.
            stepRotto.levelPhaseID = (int)Phases.ALLINEAMENTO;
            Steps.Add(stepRotto);
            Steps.AddRange(allineamento);
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);

            return;
        }

        // Given the enum values, this matches only ATTERRAGGIO (2): reaching the landing phase
        // with the alignment step unaccomplished sends the player back to alignment.
        if (CurrentStep.levelPhaseID > (int)Phases.ALLINEAMENTO && CurrentStep.levelPhaseID < (int)Phases.STOPPING && !stepAllineamento.isAccomplished())
        {
            Debug.Log("Nuovo allineamento");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            // The message is replaced on the saved step object itself, so this text replaces the
            // original in every later rebuild.
            stepAllineamento.message = TextMessageEntity.CreateLocalized("msg_mss_02_align_new");
            Steps.AddRange(allineamento);
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);
        }

        // There is no return between these last three checks, so each runs in the same frame,
        // against whatever CurrentStep is after any rebuild above.
        if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished())
        {
            Debug.Log("Riparto dal takeoff");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            LevelStep step = new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_02_takeoff"),2000);

            // Tagged ALLINEAMENTO so the takeoff step sits before the alignment phase in phase
            // order.
            step.levelPhaseID = (int)Phases.ALLINEAMENTO;
            Steps.Add(step);

            Steps.AddRange(allineamento);
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);

        }

        // Covers every phase below STOPPING (3): a completed landing at any of those points skips
        // straight to the stopping and finish steps.
        if (CurrentStep.levelPhaseID < (int)Phases.STOPPING && stepAtterraggio.isAccomplished())
        {
            Debug.Log("Atterrato avvio gli step di stop");
            CurrentStep.Stop();
            Steps = new List<LevelStep>();
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
            SetStep(0);
        }
    }
}
