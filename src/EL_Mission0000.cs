/*
 * Tutorial landing mission covering approach, runway alignment, slowing down, gear, touchdown and
 * stopping. Awake sets the start state and phase names before base.Awake, and InstantiateControls
 * hides the first panel's controls and creates two tutorial objects. StartMission fills seven
 * LevelPhase lists and joins them into Steps in phase order. LateUpdate then watches for lost
 * progress: if an earlier phase's key step reports not accomplished while a later phase runs, it
 * stops the current step, rebuilds Steps from that phase onward and restarts at index 0.
 */
using UnityEngine;

public class EL_Mission0000 : Level_BaseSummaryMission
{
	/// <summary>
	/// Values match the LevelPhase ids below, INTRO being 0 and FINISH 6, and the order of
	/// phaseDescriptions in Awake.
	/// </summary>
	public enum Phases
	{
		INTRO,
		AVVICINAMENTO,
		ALLINEAMENTO,
		PREPARAZIONE,
		ATTERRAGGIO,
		STOPPING,
		FINISH
	}

	/// <summary>
	/// These hide base members of the same name; each id is stamped on the phase's steps, and
	/// LateUpdate compares CurrentStep.levelPhaseID with these ids.
	/// </summary>
	private new LevelPhase intro = new LevelPhase(0);

	private new LevelPhase avvicinamento = new LevelPhase(1);

	private new LevelPhase allineamento = new LevelPhase(2);

	private new LevelPhase preparazione = new LevelPhase(3);

	private new LevelPhase atterragio = new LevelPhase(4);

	private new LevelPhase stopping = new LevelPhase(5);

	private new LevelPhase finish = new LevelPhase(6);

	/// <summary>
	/// Steps whose accomplishment LateUpdate checks to decide on a rollback; assigned in
	/// StartMission.
	/// </summary>
	private LevelStep stepAvvicinamento;

	private LevelStep stepAllineamento;

	private LevelStep stepCarrelliGiu;

	private LevelStep stepAtterraggio;

	/// <summary>
	/// Kept so an intro step can switch the direction tutorial on part way through.
	/// </summary>
	private GameObject tutorialDirection;

	protected override void InstantiateControls()
	{
		Debug.Log("Instantiate Controls");
		base.InstantiateControls();
		AutoFlaps = true;
		Manager.instance.showPanelSelector(false, false);
		for (int i = 0; i < ControlPanels[0].transform.childCount; i++)
		{
			ControlPanels[0].transform.GetChild(i).gameObject.SetActive(false);
		}
		Manager.instance.showPanelSelector(false, false);
		InstantiateTutorial("Tutorial_Roll_And_Pitch");
		tutorialDirection = InstantiateTutorial("Tutorial_Direction");
	}

	protected override void Awake()
	{
		// Added in phase id order, so index n describes phase n.
		phaseDescriptions.Add("INTRO");
		phaseDescriptions.Add("AVVICINAMENTO");
		phaseDescriptions.Add("ALLINEAMENTO");
		phaseDescriptions.Add("PREPARAZIONE");
		phaseDescriptions.Add("ATTERRAGGIO");
		phaseDescriptions.Add("STOPPING");
		phaseDescriptions.Add("FINISH");
		// Set before base.Awake runs: both tanks a quarter full and a start speed of 160.
		aircraftState = new ChallengerAircraftState(true, true);
		aircraftState.startTankLeft = 0.25f;
		aircraftState.startTankRight = 0.25f;
		startPanel = 0;
		showFlyPath = true;
		StartSpeed = 160f;
		base.Awake();
	}

	public override void StartMission()
	{
		// Controls stay disabled through the altitude, speed and radar explanations; the second
		// LevelStep_Do re-enables them and calibrates input just before the pitch and roll
		// lessons.
		ActiveAircraft.ControlsDisabled = true;
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_intro")));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_alt"), "0_Altitude", "Value"));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_speed"), "0_Speed", "Value"));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_radar"), "0_Radar", "Radar"));
		intro.Add(new LevelStep_Do(delegate
		{
			tutorialDirection.SetActive(true);
		}));
		intro.Add(new LevelStep_Do(delegate
		{
			Level.ActiveLevel.ActiveAircraft.ControlsDisabled = false;
			InputManager.ActiveInputManager.SetCalibration();
		}));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_pitch"), "Tutorial_Roll_And_Pitch", "pitch_help"));
		intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_roll"), "Tutorial_Roll_And_Pitch", "rotate_help"));
		// LevelPhase.Add returns the step it stamped, which is kept for the rollback checks.
		stepAvvicinamento = avvicinamento.Add(new LevelStep_FlyTo(TextMessageEntity.CreateLocalized("msg_mss_00_flyto"), 19909f));
		// Each TextMessagePool rotates its hints with at least 14 seconds between them.
		stepAllineamento = allineamento.Add(new LevelStep_ELAlignForLanding(TextMessageEntity.CreateLocalized("msg_mss_00_align"), null, null, new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_00_align_sol_a"), TextMessageEntity.CreateLocalized("msg_mss_00_align_sol_b"))));
		preparazione.Add(new LevelStep_ELThrottleDown(TextMessageEntity.CreateLocalized("msg_mss_00_powerdown"), 0.5f, new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_00_powerdown_sol_a"), TextMessageEntity.CreateLocalized("msg_mss_00_powerdown_sol_b"), TextMessageEntity.CreateLocalized("msg_mss_00_powerdown_sol_c"))));
		preparazione.Add(new LevelStep_Speed(TextMessageEntity.CreateLocalized("msg_mss_00_speeddown"), "0_Gear_And_AirBrakeBR", "brake", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_00_speeddown_sol_a"), TextMessageEntity.CreateLocalized("msg_mss_00_speeddown_sol_b"))));
		stepCarrelliGiu = preparazione.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_00_geardown")));
		stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_00_landing"), "LICJ"));
		atterragio.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_landing_ok")));
		stopping.Add(new LevelStep_ELThrottleDown(TextMessageEntity.CreateLocalized("msg_mss_00_poweroff"), 0.01f, new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_00_poweroff_sol_a"), TextMessageEntity.CreateLocalized("msg_mss_00_poweroff_sol_b"))));
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_00_brake"), "LICJ", new TextMessagePool(14f, TextMessageEntity.CreateLocalized("msg_mss_00_brake_sol_a"), TextMessageEntity.CreateLocalized("msg_mss_00_brake_sol_b"))));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_00_finish")));
		// Phases are joined in id order, so levelPhaseID never decreases along Steps.
		Steps.AddRange(intro);
		Steps.AddRange(avvicinamento);
		Steps.AddRange(allineamento);
		Steps.AddRange(preparazione);
		Steps.AddRange(atterragio);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);
		base.StartMission();
	}

	private void LateUpdate()
	{
		// Rollbacks wait while a GUI message is being processed or a stall is in progress.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
		{
			return;
		}
		if (isStallInProgress())
		{
			return;
		}
		// The checks are not exclusive: each reads CurrentStep again after an earlier block may
		// have replaced Steps. Past approach with the approach step not accomplished, the mission
		// restarts from approach with its retry text, and later texts are reset in case an earlier
		// rollback changed them.
		if (CurrentStep.levelPhaseID > 1 && !stepAvvicinamento.isAccomplished())
		{
			Debug.Log("Nuovo avvicinamento");
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			stepAvvicinamento.message = TextMessageEntity.CreateLocalized("msg_mss_00_flyto_new");
			stepAllineamento.message = TextMessageEntity.CreateLocalized("msg_mss_00_align");
			stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown");
			Steps.AddRange(avvicinamento);
			Steps.AddRange(allineamento);
			Steps.AddRange(preparazione);
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}
		// During preparation or landing, ids 3 and 4, a lost alignment restarts from alignment
		// with its retry text.
		if (CurrentStep.levelPhaseID > 2 && CurrentStep.levelPhaseID < 5 && !stepAllineamento.isAccomplished())
		{
			Debug.Log("Nuovo allineamento");
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			stepAllineamento.message = TextMessageEntity.CreateLocalized("msg_mss_00_align_new");
			stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown");
			Steps.AddRange(allineamento);
			Steps.AddRange(preparazione);
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}
		// For ids 4 to 6 with the gear step not accomplished, the mission falls back to the start
		// of preparation.
		if (CurrentStep.levelPhaseID > 3 && !stepCarrelliGiu.isAccomplished())
		{
			Debug.Log("Nuova preparazione");
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown_new");
			Steps.AddRange(preparazione);
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}
		// In stopping, with no accomplished landing and the aircraft's y position above 500, a
		// take-off step with argument 2000 is placed before alignment.
		if (CurrentStep.levelPhaseID == 5 && !stepAtterraggio.isAccomplished() && StateManager.ActiveStateManager.AircraftPosition.y > 500f)
		{
			Debug.Log("Riparto dal takeoff");
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown");
			LevelStep levelStep = new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_00_takeoff"), 2000f);
			// Tagged phase 2, so while it runs the approach check still applies but the alignment
			// and gear checks do not; it goes straight into Steps, so later rebuilds drop it.
			levelStep.levelPhaseID = 2;
			Steps.Add(levelStep);
			Steps.AddRange(allineamento);
			Steps.AddRange(preparazione);
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}
		// Any phase before stopping whose landing step reports accomplished jumps straight to the
		// stopping and finish steps.
		if (CurrentStep.levelPhaseID < 5 && stepAtterraggio.isAccomplished())
		{
			Debug.Log("Atterrato avvio gli step di stop");
			CurrentStep.Stop();
			Steps = new System.Collections.Generic.List<LevelStep>();
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}
	}
}
