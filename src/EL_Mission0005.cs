/*
 * Runs a tutorial flight in the R340 that starts airborne near EGBB and ends with a landing there
 * and braking with the thrust reversers. StartMission groups its steps into four LevelPhase
 * objects and appends them to Steps in phase order. LateUpdate checks the landing step every frame
 * and rebuilds Steps from those groups when the pilot lands early or reaches braking without
 * having landed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Atterraggio su altro aeroporto con inversori di spinta
/// </summary>
public class EL_Mission0005: Level_BaseMission
{
	/// <summary>
	/// Values 0 to 3 double as phase IDs, and LateUpdate compares them numerically, so their order
	/// must follow the flight sequence.
	/// </summary>
	public enum Phases
	{
		STARTING,
		ATTERRAGGIO,
		STOPPING,
		FINISH
	}

	protected override void  Awake ()
	{
		// Fasi
		phaseDescriptions.Add("STARTING");
		phaseDescriptions.Add("ATTERRAGGIO");
		phaseDescriptions.Add("STOPPING");
		phaseDescriptions.Add("FINISH");

		// Partenza
		Master.Aircraft	= "R340";
		StartPotenza	= 0.5f;
		StartSpeed		= 80;

		// Aeroporti per partite
		airport = SetupForAirport("Tutorial 6", "EGBB", 148, "52.568321, -1.870622");

		base.Awake ();
	}

	/// <summary>
	/// Held in a field so LateUpdate can ask whether the landing is accomplished, whatever step is
	/// current.
	/// </summary>
	private LevelStep stepAtterraggio;
	private RW_Airport airport;

	LevelPhase starting = new LevelPhase((int)Phases.STARTING);
	LevelPhase atterragio = new LevelPhase((int)Phases.ATTERRAGGIO);
	LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	public override void StartMission ()
	{
		Debug.Log("START MISSION");
		setForFly();
		InstantiateNavigationManager(airport, false, true);

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_05_welcome")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_05_welcome2")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_05_welcome3")));
		starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_05_panel5"), 5, false));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_05_meteo")));

		// Fase di atterraggio
		stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_05_land"),
			airport.Ident));

		// Frenata
		stopping.Add(new LevelStep_InversoriTutorial(TextMessageEntity.CreateLocalized("msg_mss_05_stop"),
			airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_05_finish")));

		Steps.AddRange(starting);
		Steps.AddRange(atterragio);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);

		base.StartMission ();

		ShowInAppPush(airport.Ident);
	}

	/// <summary>
	/// Inseriamo una fase di recupero se lo step precedente non viene ultimato con successo
	/// </summary>
	void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

		//controllo il caso di inceppamento
		if (isStallInProgress()) return;

		// Landing while still in STARTING (ID 0, below ATTERRAGGIO) skips the rest of the
		// briefing: the current step is stopped and Steps restarts at index 0 with only braking
		// and finish.
		if (CurrentStep.levelPhaseID < (int)Phases.ATTERRAGGIO && stepAtterraggio.isAccomplished()) {
			Debug.Log("Atterraggio anticipato");
			CurrentStep.Stop();

			Steps = new List<LevelStep>();
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}

		// Reaching STOPPING (ID 2) without an accomplished landing requeues a new-landing message,
		// then landing, braking and finish, all from index 0.
		if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished()) {
			Debug.Log("Riparto dal takeoff");
			CurrentStep.Stop();

			Steps = new List<LevelStep>();
			Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_05_newland")));
			Steps.AddRange(atterragio);
			Steps.AddRange(stopping);
			Steps.AddRange(finish);
			SetStep(0);
		}
	}

}
