/*
 * Runs a tutorial in the R340 that starts at rest at ENBO and asks for a takeoff and gear
 * retraction. It then stops every engine and walks the pilot through switching to panel 4, turning
 * on the APU and restarting the engines, before landing and stopping at the same airport. Steps
 * are grouped into five LevelPhase objects appended to Steps in phase order, and LateUpdate adds
 * nothing beyond its guard checks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fallimento motore
/// </summary>
public class EL_Mission0101: Level_BaseMission
{
	public enum Phases
	{
		STARTING,
		APU,
		ENGINE,
		STOPPING,
		FINISH
	}

	protected override void  Awake ()
	{
		// Partenza
		Master.Aircraft	= "R340";
		// With zero power and zero speed the aircraft begins stationary, so the takeoff step is
		// the first action the pilot must complete.
		StartPotenza	= 0.0f;
		StartSpeed		= 0;

		// Aeroporti per partite
		airport = SetupForAirport("Tutorial 7", "ENBO");

		base.Awake ();
	}

	private LevelStep stepAtterraggio;
	private RW_Airport airport;

	LevelPhase starting = new LevelPhase((int)Phases.STARTING);
	LevelPhase apu = new LevelPhase((int)Phases.APU);
	LevelPhase engine = new LevelPhase((int)Phases.ENGINE);
	LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	public override void StartMission ()
	{
		InstantiateNavigationManager(airport, true, false);
		setOverTakeoffTag(airport.Ident);

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_11_welcome")));
		starting.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_11_takeoff"),300f));
		starting.Add(new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_11_gear")));

		// Stop motori
		apu.Add(new LevelStep_Wait(5f));
		// Engines are stopped one per step, in the order 1, 2, 0, 3, each with an amount of 0; the
		// message explaining the loss comes only after the fourth.
		apu.Add(new LevelStep_DamageMotor(1, LevelStep_DamageMotor.DamageType.Stop, 0.00f ));
		apu.Add(new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Stop, 0.00f ));
		apu.Add(new LevelStep_DamageMotor(0, LevelStep_DamageMotor.DamageType.Stop, 0.00f ));
		apu.Add(new LevelStep_DamageMotor(3, LevelStep_DamageMotor.DamageType.Stop, 0.00f ));
		apu.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_11_engineoff")));

		// Apu
		apu.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_11_panel4"), 4, false ));
		apu.Add(new LevelStep_ApuOn(TextMessageEntity.CreateLocalized("msg_mss_11_Apu"),"4_APU","click0"));

		// Avvio motori
		engine.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_11_align"),false, false));

		// Frenata
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_11_land"),
			airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_11_finish")));

		Steps.AddRange(starting);
		Steps.AddRange(apu);
		Steps.AddRange(engine);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);

		base.StartMission ();
	}

	void LateUpdate ()
	{
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

		//controllo il caso di inceppamento
		if (isStallInProgress()) return;
	}
}
