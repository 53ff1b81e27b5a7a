/*
 * Scripts an autopilot lesson: intro messages, then takeoff with gear and flap steps, then a
 * series of autopilot steps for altitude, heading, vertical speed and speed with waits between
 * them, ending with success. Unlike the other missions, Awake only sets the aircraft state. The
 * steps are built in StartMission, which appends them to Steps, calls base.StartMission and then
 * sets a navigation target. LateUpdate only performs the usual guards and never rearranges the
 * list.
 */
using UnityEngine;

public class EL_Mission0502 : Level_BaseSummaryMission {

    private LevelStep takeoffStep;

    public enum Phases { INTRO, TAKEOFF, AUTOPILOT, FINISH }

    private LevelPhase intro = new LevelPhase((int)Phases.INTRO);        
    private LevelPhase takeoff = new LevelPhase((int)Phases.TAKEOFF);
    private LevelPhase autopilot = new LevelPhase((int)Phases.AUTOPILOT);
    private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    protected override void Awake(){
		aircraftState = new ChallengerAircraftState(Master.currentPlayBox.mission.scenario.startFling, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f; 
		startPanel = 2; 
		startView = 0;
		base.Awake ();
    }

    public override void StartMission()
    {
        // Steps.AddRange appends, so calling StartMission again would add a second full copy of
        // the sequence to Steps.
        intro.Add(new LevelStep_Wait(2f));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_intro1")));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_intro2")));

        takeoffStep = takeoff.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_52_takeoff"), 1000, 200));
        takeoff.Add(new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_52_gear")));
        // This step and the flap step below reuse mission 0500's text keys for their messages.
        takeoff.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_50_closenose_panel2"), 2));
        takeoff.Add(new LevelStep_FlapsDown(TextMessageEntity.CreateLocalized("msg_mss_52_nose"), 35, false, "2_Flaps", "up", new TextMessagePool(14, TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol1"), TextMessageEntity.CreateLocalized("msg_mss_50_closenose_sol2"))));
        takeoff.Add(new LevelStep_Wait(10));
                
        autopilot.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_52_panel3"), 3));
        autopilot.Add(new LevelStep_Autopilot_ALT(TextMessageEntity.CreateLocalized("msg_mss_52_alt1"), 1524f, false, "3_ALT", "rotation"));
        autopilot.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_52_alt1_ok")));
        autopilot.Add(new LevelStep_Wait(2));
        autopilot.Add(new LevelStep_Autopilot_HDG(TextMessageEntity.CreateLocalized("msg_mss_52_hdg"), "3_HDG", "rotation"));
        autopilot.Add(new LevelStep_Wait(2));
        // Two LevelStep_Autopilot_VS steps share the 2286 and 15.24 values. The first carries the
        // 3_VS rotation control reference; the second differs in its first boolean and names no
        // control.
        autopilot.Add(new LevelStep_Autopilot_VS(TextMessageEntity.CreateLocalized("msg_mss_52_vs"), 2286f, 15.24f, false, true, "3_VS", "rotation"));
        autopilot.Add(new LevelStep_Autopilot_VS(TextMessageEntity.CreateLocalized("msg_mss_52_vsquota"), 2286f, 15.24f, true, true));
        autopilot.Add(new LevelStep_Autopilot(TextMessageEntity.CreateLocalized("msg_mss_52_vsoff"), LevelStep_Autopilot.AutoPilot.VS, false, "3_VS", "click0"));
        autopilot.Add(new LevelStep_Wait(5));
        autopilot.Add(new LevelStep_Autopilot(TextMessageEntity.CreateLocalized("msg_mss_52_alt2"), LevelStep_Autopilot.AutoPilot.ALT, true, "3_ALT", "click0"));        
        autopilot.Add(new LevelStep_Wait(5));
        autopilot.Add(new LevelStep_Autopilot_SPD(TextMessageEntity.CreateLocalized("msg_mss_52_spd"), 462.9996f, false, "3_SPD", "rotation"));
        autopilot.Add(new LevelStep_Wait(10));
                        
        finish.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_52_end")));
                                                                                                                
        // Steps is filled before base.StartMission is called, and the navigation target is set
        // only after it returns.
        Steps.AddRange (intro);
        Steps.AddRange (takeoff);
        Steps.AddRange (autopilot);
        Steps.AddRange (finish);

        base.StartMission();
        StateManager.ActiveStateManager.SetMissionTarget(new RW_NavigationTarget("LFMN", 0));
    }
	
	/// <summary>
	/// Only the shared guards remain and nothing follows them, so this mission never replaces Steps
	/// at run time.
	/// </summary>
	void LateUpdate(){
		if(CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
			return;
		if(isStallInProgress())
			return;
        
 	}
}
