/*
 * Runs a tutorial in the R340 that starts airborne near ENBO and fails first the speed sensor,
 * then the altitude sensor, with explanatory messages in between. It finishes once the aircraft
 * has landed and stopped at that airport. Steps are grouped into three LevelPhase objects and
 * appended to Steps in order, and LateUpdate runs only its guard checks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Atterraggio
/// </summary>
public class EL_Mission0100: Level_BaseMission
{
	public enum Phases
	{
		STARTING,
		STOPPING,
		FINISH
	}

	protected override void  Awake ()
	{
		// Partenza
		Master.Aircraft	= "R340";
		StartPotenza	= 0.5f;
		StartSpeed		= 80;

		// Aeroporti per partite
		airport = SetupForAirport("Tutorial 7", "ENBO", 200f, "67.316268, 14.112740");

		base.Awake ();
	}

	private LevelStep stepAtterraggio;
	private RW_Airport airport;

	LevelPhase starting = new LevelPhase((int)Phases.STARTING);
	LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
	LevelPhase finish = new LevelPhase((int)Phases.FINISH);

	public override void StartMission ()
	{
		InstantiateNavigationManager(airport, false, false);
		setForFly();

		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_10_welcome")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_10_welcome1")));
		// The speed-sensor failure fires only after the two welcome messages, and the step right
		// after it carries its explanation.
		starting.Add(new LevelStep_Damage(DamagesManager.DamageMask.SpeedSensor));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_10_speedfail")));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_10_landisbetter")));
		starting.Add(new LevelStep_Damage(DamagesManager.DamageMask.AltitudeSensor));
		starting.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_10_altfail")));

		// Frenata
		stopping.Add(new LevelStep_ELLandingStopTutorial(TextMessageEntity.CreateLocalized("msg_mss_10_land"),
			airport.Ident));
		finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_10_finish")));

		Steps.AddRange(starting);
		Steps.AddRange(stopping);
		Steps.AddRange(finish);

		base.StartMission ();
	}

	void LateUpdate ()
	{
		// Nothing follows these guards: this file has no recovery branch and never replaces the
		// step list built in StartMission.
		if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage()) return;

		//controllo il caso di inceppamento
		if (isStallInProgress()) return;
	}
}
