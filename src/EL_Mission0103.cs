/*
 * Runs a tutorial in the R340 that starts airborne near VTBD at full power and speed 150. It
 * damages all four engines one after another until the APU has to be started, and ends once the
 * aircraft has landed and stopped at that airport. Only the starting, stopping and finish phases
 * are appended to Steps, and LateUpdate runs its guard checks and nothing more.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fallimento motori durante il volo
/// </summary>
public class EL_Mission0103: Level_BaseMission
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
		StartPotenza	= 1f;
		StartSpeed		= 150;

		// Aeroporti per partite
		airport = SetupForAirport("Tutorial 10", "VTBD");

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
		setForFly(target,8000f, true,10000f);

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_13_welcome")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_13_welcome1")));
		starting.Add(new LevelStep_Wait(5f));

		// Stop motori
		starting.Add(new LevelStep_DamageMotor(1, LevelStep_DamageMotor.DamageType.Damage, 1f ));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_13_broke")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_13_engine")));
		starting.Add(new LevelStep_Wait(5f));

		// Failures are spaced by waits: a wait of 5 after engine 1's two messages, then 7 before
		// engine 0 and only 2 before engine 3, so the last two failures come closest together.
		starting.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Damage, 1f ));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_13_brokeother")));
		starting.Add(new LevelStep_Wait(7f));

		starting.Add(new LevelStep_DamageMotor(0, LevelStep_DamageMotor.DamageType.Damage, 1f ));
		starting.Add(new LevelStep_Wait(2f));

		starting.Add(new LevelStep_DamageMotor(3, LevelStep_DamageMotor.DamageType.Damage, 1f ));

		// Apu
		starting.Add(new LevelStep_ApuOn(TextMessageEntity.CreateLocalized("msg_mss_13_apu")));
		// The APU step is queued right after the fourth engine fails and before this message.
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_13_noengine")));

		// Frenata
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_13_stop"),
			airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_13_finish")));
		// A plain message follows the success step inside the finish phase.
		finish.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_13_finish1")));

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
