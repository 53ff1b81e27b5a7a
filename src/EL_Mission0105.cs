/*
 * Runs a tutorial in the R340 that starts airborne near VRMM and empties the left fuel tank. It
 * then shows the synoptic on panel 1 and has the pilot move fuel from panel 4, before landing and
 * stopping at that airport. StartMission appends the starting, stopping and finish phases to
 * Steps. LateUpdate polls the landing step every frame and jumps straight to the finish if the
 * aircraft has landed and stopped while the starting phase is still running.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Perdita carburante dal serbatoio sinistro
/// </summary>
public class EL_Mission0105: Level_BaseMission
{
	public enum Phases
	{
		STARTING,
		ASM,
		STOPPING,
		FINISH
	}

	protected override void  Awake ()
	{
		// Partenza
		Master.Aircraft	= "R340";
		StartPotenza	= 0.75f;
		StartSpeed		= 120;

		// Aeroporti per partite
		airport = SetupForAirport("Tutorial 10", "VRMM");

		base.Awake ();
	}

	private LevelStep stepStop;
	private RW_Airport airport;

	LevelPhase starting = new LevelPhase((int)Phases.STARTING);
	LevelPhase asm = new LevelPhase((int)Phases.ASM);
	LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	public override void StartMission ()
	{
		Transform target = InstantiateNavigationManager(airport, true, false);
		setForFly(target, 8000f, true, 2000f, 45f);

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_welcome")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_welcome1")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_welcome2")));

		// perdita serbatoio sinistro
		starting.Add(new LevelStep_Wait(5f));
		// The left tank is emptied after a wait of 5, and the messages and panel changes that
		// follow explain what it causes.
		starting.Add(new LevelStep_RemoveFuel(FuelManager.TankPosition.Left));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_engine")));

		//mostriamo sinottico perchè il motore va spento
		starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_15_panel1"), 1,false));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_nofuel")));

		//spostiamo carburante
		starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_15_panel4"), 4,false));
		starting.Add(new LevelStep_Wait(1f));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_15_fuel")));
		starting.Add(new LevelStep_ASY(TextMessageEntity.CreateLocalized("msg_mss_15_move"),"4_MoveFuel","down"));

		// Held in a field so LateUpdate can poll it even while a starting step is current.
		stepStop = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_15_stop"),airport.Ident));

		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_15_finish")));

		Steps.AddRange(starting);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);

		base.StartMission();
	}

	/// <summary>
	/// Inseriamo una fase di recupero se lo step precedente non viene ultimato con successo
	/// </summary>
	void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

		//controllo il caso di inceppamento
		if (isStallInProgress()) return;

		// If stepStop is accomplished while the phase ID is still STARTING (0), the remaining
		// starting steps are dropped and Steps holds only the success step, restarted at index 0.
		if (CurrentStep.levelPhaseID == (int)Phases.STARTING && stepStop.isAccomplished()) {

			CurrentStep.Stop();

			Steps = new List<LevelStep>();
			Steps.AddRange(finish);
			SetStep(0);
		}
	}
}
