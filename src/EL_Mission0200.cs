/*
 * Runs a gear-failure mission in which the left gear starts failed. The pilot lowers the gear and
 * tries a repair, helped by a pool of two hint messages, then gets fuel-tank advice on panel 4 and
 * finally lands and stops at the mission's airport. Aircraft state is set in Awake before the base
 * setup, and StartMission queues the gear, stopping and finish phases. LateUpdate skips to the
 * finish if the landing step is accomplished while the gear phase is still current.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gear Failure
/// </summary>
public class EL_Mission0200: Level_BaseSummaryMission
{
	public enum Phases
	{
		GEAR,
		STOPPING,
		FINISH
	}

	protected override void  Awake ()
	{
		// The gear failure is written into aircraftState before base.Awake runs: left gear
		// damaged, 9999 recovery attempts and a recoverable probability of 0.
		aircraftState = new ChallengerAircraftState(true, true);

		aircraftState.damageStatus.gear.isCurrentyDamaged = true;
		aircraftState.damageStatus.gear.numberOfAttemForRecovery = 9999;
		aircraftState.damageStatus.gear.recoverableProbability = 0f;
		aircraftState.damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;

		aircraftState.startTankLeft = 0.9f;
		aircraftState.startTankRight = 0.9f;
		aircraftState.startPotenza = 0.5f;

		// Invocazione a set Up Dati
		base.Awake();
	}

	private LevelStep stopStep;

	LevelPhase gear = new LevelPhase((int)Phases.GEAR);
	LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	public override void StartMission ()
	{
		// Inserimento delle fasi della missione
		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome")));
		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome1")));
		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome2")));
		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_welcome3")));
		gear.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_20_welcome4")));

		// Preparo una gear failure con pool testuale

		gear.Add (new LevelStep_GearRepair(TextMessageEntity.CreateLocalized("msg_mss_20_gear"),true, null, null,
			new TextMessagePool(10f,
			 TextMessageEntity.CreateLocalized("msg_mss_20_gear_sola"),
		     TextMessageEntity.CreateLocalized("msg_mss_20_gear_solb"))));

		// Add hands back the queued step, so its delayFromStart can be set to 5 after it is
		// queued.
		LevelStep step = gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_gear1"),null,string.Empty,string.Empty));
		step.delayFromStart = 5f;

		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_tank")));

		gear.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_20_tank2"), 4, false));
		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_tank3")));
		gear.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_20_tank4") ));

		// Controllo quando la sequenza si conclude per passare alla fase successiva

		stopStep = stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_20_land"),
			mission.airport.Ident));

		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_20_finish")));

		Steps.AddRange(gear);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);

		base.StartMission  ();
	}

	void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

		//controllo il caso di inceppamento
		if (isStallInProgress()) return;

		// GEAR is phase 0 here, so this fires only while the gear phase is current; the rest of
		// that phase is discarded and only the success step remains.
		if (CurrentStep.levelPhaseID == (int)Phases.GEAR && stopStep.isAccomplished())
		{
			CurrentStep.Stop();

			Steps = new List<LevelStep>();
			Steps.AddRange(finish);
			SetStep(0);
		}
	}
}
