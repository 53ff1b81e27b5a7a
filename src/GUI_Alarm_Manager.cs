using UnityEngine;

/// <summary>
/// The master caution of the cockpit, which the GUI_Alarm_Manager_Led lights mirror: isAlarmOn
/// while the aircraft in flight warns of a stall (stalling, or near the stall speed:
/// Aircraft.isNearToStall) or one of its systems has failed (a DamagesManager failure, a broken or
/// burning engine). During the stall warning it sounds the aircraft's alarm (goAudioAlarm), which
/// the aircraft stops once the stall is over. It sits on the cockpit instrument panel; instance is
/// the last one woken.
/// </summary>
public class GUI_Alarm_Manager : UpdateEveryBase
{
	public static GUI_Alarm_Manager instance;

	[HideInInspector]
	public bool isAlarmOn;

	void Awake()
	{
		instance = this;
	}

	protected override void UpdateEvery()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		bool stallWarning = aircraft.Stato == eAereoState.INVOLO && (aircraft.Stallo || aircraft.isNearToStall());
		isAlarmOn = stallWarning || hasFailure(aircraft);

		AudioSource alarm = aircraft.goAudioAlarm.GetComponent<AudioSource>();
		if (stallWarning && !Master.Paused && !alarm.isPlaying)
		{
			alarm.Play();
		}
	}

	private static bool hasFailure(Aircraft aircraft)
	{
		DamagesManager damages = aircraft.damageManager;
		Damage[] systems = { damages.gear, damages.leftTank, damages.rightTank, damages.speedSensor, damages.altitudeSensor, damages.asm, damages.airBrake, damages.brake, damages.flaps, damages.inversor, damages.turn, damages.wheelDeflated, damages.rudder, damages.radar };
		foreach (Damage system in systems)
		{
			if (system.isCurrentyDamaged)
			{
				return true;
			}
		}
		foreach (Engine engine in aircraft.goEngineManager.engines)
		{
			if (engine.Efficency < 1f || engine.fireEffect.activeSelf)
			{
				return true;
			}
		}
		return false;
	}
}
