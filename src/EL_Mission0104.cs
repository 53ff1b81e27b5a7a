/*
 * Runs a tutorial in the R340 that starts airborne near VRMM and has two engines fail in turn.
 * Each engine is first damaged, then explodes, and is followed by an engine-fire step for that
 * same engine. The mission ends once the aircraft has landed and stopped at that airport, and
 * LateUpdate runs only its guard checks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fallimento motori con fuoco durante il volo
/// </summary>
public class EL_Mission0104: Level_BaseMission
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
		setForFly(target,8000f,false, 2000f, 45);

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_14_welcome")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_14_welcome1")));
		starting.Add(new LevelStep_Wait(5f));
		// Engine 3 is first damaged with an amount of 0.4 and explodes only after a noise message
		// and a wait of 5, which gives the pilot a warning.
		starting.Add(new LevelStep_DamageMotor(3, LevelStep_DamageMotor.DamageType.Damage, 0.4f ));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_14_noise")));
		starting.Add(new LevelStep_Wait(5f));
		starting.Add(new LevelStep_DamageMotor(3, LevelStep_DamageMotor.DamageType.Explode ));
		// The fire step takes the same index as the engine that just exploded, 3 here and 2 below,
		// so the two must be changed together.
		starting.Add(new LevelStep_EngineFire(TextMessageEntity.CreateLocalized("msg_mss_14_fire"),3));
		// Engine 2 is weakened right after the first fire step, ahead of its own explosion after
		// another wait of 5.
		starting.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Damage, 0.4f ));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_14_damage")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_14_damage1")));

		starting.Add(new LevelStep_Wait(5f));
		starting.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Explode ));
		starting.Add(new LevelStep_EngineFire(TextMessageEntity.CreateLocalized("msg_mss_14_fire1"),2));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_14_reaction")));

		// Frenata
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_14_stop"),
			airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_14_finish")));
		finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_14_finish1")));

		Steps.AddRange(starting);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);

		base.StartMission();
	}

	void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

		//controllo il caso di inceppamento
		if (isStallInProgress()) return;
	}

}
