/*
 * Scripts a first R340 mission: starting the engines on the ground at the airport looked up as
 * "LICJ", setting flaps and throttle, taking off, then raising gear and flaps. Awake sets the
 * spawn state before the base class runs. StartMission appends the steps in order and tags each
 * with a phase ID. LateUpdate watches for the aircraft reaching the INVOLO state before the
 * scripted takeoff and jumps ahead to the post-takeoff steps, using stepAfterTakeOffIndex, which
 * StartMission records.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EL_Mission0001 : Level_BaseMission
{
    /// <summary>
    /// Steps store these as ints, so INTRO is 0 and FINISH is 5; the strings added to
    /// phaseDescriptions in Awake follow the same order.
    /// </summary>
    public enum Phases { INTRO,MOTORE1, ALTRIMOTORI, PREPARAZIONE, DECOLLO, FINISH  };

    /// <summary>
    /// The gear-up step, kept so its position in Steps can be looked up once every step has been
    /// added.
    /// </summary>
    private LevelStep stepAfterTakeOff;
    /// <summary>
    /// Position of stepAfterTakeOff in Steps, 13 with the current step list; it stays 0 until
    /// StartMission has run.
    /// </summary>
    private int stepAfterTakeOffIndex; 

    protected override void InstantiateControls()
    {
        base.InstantiateControls();
        Manager.instance.showPanelSelector(false, true);

        // The engine start step in StartMission is given the same tutorial name.
        this.InstantiateTutorial("Tutorial_Engine_Start");
    }

    protected override void Awake()
    {
        phaseDescriptions.Add("INTRO");
        phaseDescriptions.Add("MOTORE1");
        phaseDescriptions.Add("ALTRIMOTORI");
        phaseDescriptions.Add("PREPARAZIONE");
        phaseDescriptions.Add("DECOLLO");
        phaseDescriptions.Add("FINISH");

        Master.Aircraft = "R340";
        StartEngineState = Engine.EngineState.Off;
        StartPotenza = 0.0f;
        StartSpeed = 0.0f;
		
		MapStartLatitude = 38.17500f;
		MapStartLongitude = 13.0900f;

		StartLatitude = 38.174900f;
		StartLongitude = 13.084800f;

	    StartRotationY = 66.9f;
        // Called last so the base setup sees the aircraft, engine state, power, speed and
        // coordinates assigned above.
        base.Awake();
    }

    public override void StartMission()
    {
        this.setOverTakeoffTag("LICJ");
        RW_Airport airport = RW_Main.getAirport("LICJ");
        this.InstantiateNavigationManager(airport, false, false);

        // BEGIN ------- Introduzione
        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_welcome")));

        // Each step is tagged through Steps.Last() right after its Add, so the tag always lands on
        // the step just added.
        Steps.Last().levelPhaseID = (int)Phases.INTRO;
        // -------- END Introduzione

		// BEGIN ------- Introduzione
		Steps.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_01_panel1"),(int)AircraftComponent.ComponentCategory.FIRST_PANEL, false));

		Steps.Last().levelPhaseID = (int)Phases.INTRO;
		// -------- END Introduzione


        // BEGIN ------- Accensione Motore
        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_engineon_into")));

        Steps.Last().levelPhaseID = (int)Phases.MOTORE1;
        
        Steps.Add(new LevelStep_EngineOneOn(TextMessageEntity.CreateLocalized("msg_mss_01_engineon"), "1_EngineSwitch", "click0"));

        Steps.Last().levelPhaseID = (int)Phases.MOTORE1;

        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_engineon_ok"))); 

        Steps.Last().levelPhaseID = (int)Phases.MOTORE1;
        // -------- END Accensione Motore

        // BEGIN ------- Start Motore
        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_intro"))); 

        Steps.Last().levelPhaseID = (int)Phases.MOTORE1;

        Steps.Add(new LevelStep_EngineOneStart(TextMessageEntity.CreateLocalized("msg_mss_01_enginestart"), 0, "Tutorial_Engine_Start"));
        
        Steps.Last().levelPhaseID = (int)Phases.MOTORE1;

        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_ok"))); 

        Steps.Last().levelPhaseID = (int)Phases.MOTORE1;
        // -------- END Start Motore

        // BEGIN ------- Start Altri Motori
        Steps.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall")));

        Steps.Last().levelPhaseID = (int)Phases.ALTRIMOTORI;

        Steps.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_01_panel2"), (int)AircraftComponent.ComponentCategory.SECOND_PANEL, false)); 

        Steps.Last().levelPhaseID = (int)Phases.PREPARAZIONE;

        // BEGIN ------- Flap
        Steps.Add(new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_01_flap"), 12.5f, true, "2_Flaps", "down" ,new TextMessagePool(14f,
                TextMessageEntity.CreateLocalized("msg_mss_01_flap_sol_a"),
                TextMessageEntity.CreateLocalized("msg_mss_01_flap_sol_b")
                )));

        Steps.Last().levelPhaseID = (int)Phases.PREPARAZIONE;

        Steps.Add(new LevelStep_ELThrottleUp(TextMessageEntity.CreateLocalized("msg_mss_01_maxpower"), 0.999f, "2_Throttle", "up",new TextMessagePool(14f,
                TextMessageEntity.CreateLocalized("msg_mss_01_maxpower_sol_a"),
                TextMessageEntity.CreateLocalized("msg_mss_01_maxpower_sol_b")
                )));


        Steps.Last().levelPhaseID = (int)Phases.DECOLLO;
        // -------- END Flap
        // BEGIN ------- Decollo
        Steps.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_01_takeoff"), 600, 200, "2_PFD_Label_Speed","pulse"));

        Steps.Last().levelPhaseID = (int)Phases.DECOLLO;

        // -------- END Decollo
        // BEGIN ------- GearUp
        stepAfterTakeOff = new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_01_gear"));

        Steps.Add(stepAfterTakeOff);

        Steps.Last().levelPhaseID = (int)Phases.DECOLLO;

        // Taken after the Add so it gives the step's final position: counting the steps above,
        // this is 13, with the takeoff step at 12.
        stepAfterTakeOffIndex = Steps.IndexOf(stepAfterTakeOff);

        // -------- END GearUp
        // BEGIN ------- Flap From Takeoff
        
        Steps.Add(new LevelStep_FlapsUp(TextMessageEntity.CreateLocalized("msg_mss_01_flapoff"), "2_Flaps", "up", new TextMessagePool(14f,
            TextMessageEntity.CreateLocalized("msg_mss_01_flapoff_sol_a"),
            TextMessageEntity.CreateLocalized("msg_mss_01_flapoff_sol_b")
            )));

        Steps.Last().levelPhaseID = (int)Phases.DECOLLO;
        // -------- END Flap From Takeoff
		// BEGIN ------- Missione Completata
		TextMessageEntity txt = TextMessageEntity.CreateLocalized("msg_mss_01_finish");
		// The closing message is given a longer duration than the other steps' default.
		txt.duration = 20.0f;

		Steps.Add(new LevelStep(txt));

        Steps.Last().levelPhaseID = (int)Phases.FINISH;
        // -------- END Missione Completata

        base.StartMission();
    }

    private void LateUpdate()
    {
        // Nothing is checked while there is no current step or a GUI message is still being
        // processed.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (this.isStallInProgress())
            return;

        // With stepAfterTakeOffIndex at 13, this covers indices 1 to 11. The opening welcome step
        // and the takeoff step at 12 are left out, so reaching INVOLO during the takeoff step
        // follows the normal path.
        if (CurrentStepIndex > 0 && CurrentStepIndex < stepAfterTakeOffIndex - 1)
        {
            if (ActiveAircraft.Stato == eAereoState.INVOLO)
            {
                Debug.Log(CurrentStepIndex + " " + stepAfterTakeOffIndex + " " + ActiveAircraft.Stato);
                CurrentStep.Stop();

                // Both inserts use the same index, so the second one lands in front. The
                // self-takeoff message ends up at 13, the panel change at 14, and the gear-up step
                // moves to 15.
                Steps.Insert(stepAfterTakeOffIndex, new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_01_selftakeoff_panel2"), (int)AircraftComponent.ComponentCategory.SECOND_PANEL, false));

                Steps.Insert(stepAfterTakeOffIndex, new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_selftakeoff")));

                // Resumes at the inserted message. CurrentStepIndex is then at least 13, so the
                // range check above stops matching as the mission moves forward.
                SetStep(stepAfterTakeOffIndex);
            }
        }
    }
}
