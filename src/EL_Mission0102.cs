using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fallimento asm
/// </summary>
public class EL_Mission0102: Level_BaseMission
{
	/// <summary>
	/// ASM is a phase that is never added to Steps; it only holds stepASM, which is watched from
	/// LateUpdate.
	/// </summary>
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
		StartPotenza	= 0.65f;
		StartSpeed		= 80;

		// Aeroporti per partite
		airport = SetupForAirport("Tutorial 7", "VTBD");

		base.Awake ();
	}

	private LevelStep stepStopConAsm;
	private LevelStep stepStopSenzaAsm;
	private LevelStep stepASM;
	private RW_Airport airport;

	LevelPhase starting = new LevelPhase((int)Phases.STARTING);
	LevelPhase asm = new LevelPhase((int)Phases.ASM);
	LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	public override void StartMission ()
	{
		Transform target = InstantiateNavigationManager(airport, true, false);
		setForFly(target, 14000f);

		//prepariamo la damage per asm in crash
		Damage damage = new Damage();
		// The damage starts active, with 3 recovery attempts and a 0.1 chance each, so the system
		// may come back on its own during the approach.
		damage.isCurrentyDamaged = true;
		damage.numberOfAttemForRecovery = 3;
		damage.recoverableProbability = 0.1f;

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_12_welcome")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_12_welcome1")));
		starting.Add(new LevelStep_Wait(5f));

		//damage asm
		starting.Add(new LevelStep_Damage(DamagesManager.DamageMask.ASM,damage));

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_12_nobalance")));

		//apriamo pannello motori
		starting.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_12_panel4"), 4,false));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_12_asm")));

		// Frenata
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_12_choice"),
			airport.Ident));

		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_12_finish_norepair")));

		//fase asm per ripetere se il sistema viene riparato da solo
		stepASM = asm.Add(new LevelStep_ASM_Ok(null));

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

		//controlliamo se l'asm si è ripreso da solo
		if (CurrentStep.levelPhaseID == (int)Phases.STOPPING) {
			if(stepASM.isAccomplished()) {
				Debug.Log("Asm riparato");
				CurrentStep.Stop();

				Steps = new List<LevelStep>();
				Steps.Add (new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_12_repair"),airport.Ident));
				Steps.Add (new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_12_finish")));
				SetStep(0);
			}
		}
	}
}
