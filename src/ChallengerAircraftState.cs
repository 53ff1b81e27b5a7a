using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How the aircraft starts a mission, challenge, fast land or free flight: throttle, speed, gear,
/// fuel in each tank, the state and efficiency of each engine, and the failures already present.
/// The failures are a DamagesManager that the level hands to the aircraft as it is, so a state
/// shared by several catalogue entries shares its failures too.
/// </summary>
public class ChallengerAircraftState
{
	// Indexed by engine: enough entries for the aircraft with the most engines.
	private const int MAXENGINES = 4;

	// Partenza in volo: velocita' e potenza di crociera per l'avvicinamento.
	private const float FLYINGSTARTSPEED = 160f;
	private const float FLYINGSTARTPOTENZA = 0.5f;

	public float startPotenza;
	public float startSpeed;
	public eGearState startGearState;
	public float startTankLeft = 0.5f;
	public float startTankRight = 0.5f;

	public Engine.EngineState[] StartEngineStates = new Engine.EngineState[MAXENGINES];

	/// <summary>
	/// 1 is an intact engine and 0 a dead one; the level breaks each engine by 1 - efficiency.
	/// </summary>
	public float[] EngineEfficencies = new float[MAXENGINES] { 1f, 1f, 1f, 1f };

	public DamagesManager damageStatus = new DamagesManager();

	/// <summary>
	/// In flight with the engines running.
	/// </summary>
	public ChallengerAircraftState() : this(true, true)
	{
	}

	public ChallengerAircraftState(bool startFling) : this(startFling, true)
	{
	}

	/// <summary>
	/// In flight: gear up, cruise speed and throttle. On the ground: gear down, standing still,
	/// throttle idle. The engines are started or off as enginesOn says.
	/// </summary>
	public ChallengerAircraftState(bool startFling, bool enginesOn)
	{
		if (startFling)
		{
			startGearState = eGearState.UP;
			startSpeed = FLYINGSTARTSPEED;
			startPotenza = FLYINGSTARTPOTENZA;
		}
		else
		{
			startGearState = eGearState.DOWN;
			startSpeed = 0f;
			startPotenza = 0f;
		}

		for (int i = 0; i < MAXENGINES; i++)
		{
			StartEngineStates[i] = enginesOn ? Engine.EngineState.Started : Engine.EngineState.Off;
		}
	}

	/// <summary>
	/// Fast land: in flight with the engines running and damageLevel different failures drawn at
	/// random among those the aircraft can have. Level 0 has none.
	/// </summary>
	public ChallengerAircraftState(int damageLevel, string aircraft) : this(true, true)
	{
		List<DamagesManager.DamageMask> available = AircraftsData.getDamagesAvailableForAircraft(aircraft);

		for (int n = 0; n < damageLevel && available.Count > 0; n++)
		{
			int index = Random.Range(0, available.Count);
			DamagesManager.DamageMask damageType = available[index];
			// Ogni guasto una volta sola.
			available.RemoveAt(index);

			if (damageType == DamagesManager.DamageMask.SpeedSensor) damageStatus.speedSensor.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.AltitudeSensor) damageStatus.altitudeSensor.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.ASM) damageStatus.asm.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.LeftTank) damageStatus.leftTank.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.RightTank) damageStatus.rightTank.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.AirBrake) damageStatus.airBrake.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.Gear)
			{
				damageStatus.gear.isCurrentyDamaged = true;
				// Come nel DamagePool: RBJ30 e OG60 rompono solo il carrello anteriore.
				if (aircraft.Equals("RBJ30") || aircraft.Equals("OG60")) damageStatus.gearInvolved = DamagesManager.GearInvolved.Front;
				else if (Random.Range(0, 100) > 50) damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;
				else damageStatus.gearInvolved = DamagesManager.GearInvolved.Right;
			}
			if (damageType == DamagesManager.DamageMask.Engine1) engine1Efficency = 0f;
			if (damageType == DamagesManager.DamageMask.Engine2) engine2Efficency = 0f;
			if (damageType == DamagesManager.DamageMask.Engine3) engine3Efficency = 0f;
			if (damageType == DamagesManager.DamageMask.Engine4) engine4Efficency = 0f;
			if (damageType == DamagesManager.DamageMask.Flaps) damageStatus.flaps.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.Turn) damageStatus.turn.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.Inversor) damageStatus.inversor.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.Deflate) damageStatus.wheelDeflated.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.Rudder)
			{
				damageStatus.rudder.isCurrentyDamaged = true;
				// Offset between 0.5 and 1.4 on either side, as the DamagePool rolls it.
				damageStatus.rudder.damageAmount = Random.Range(0.5f, 1.4f);
				if (Random.Range(0, 100) < 50) damageStatus.rudder.damageAmount *= -1;
			}
			if (damageType == DamagesManager.DamageMask.Brake) damageStatus.brake.isCurrentyDamaged = true;
			if (damageType == DamagesManager.DamageMask.Radar) damageStatus.radar.isCurrentyDamaged = true;
		}
	}

	public float engine1Efficency
	{
		get { return EngineEfficencies[0]; }
		set { EngineEfficencies[0] = value; }
	}

	public float engine2Efficency
	{
		get { return EngineEfficencies[1]; }
		set { EngineEfficencies[1] = value; }
	}

	public float engine3Efficency
	{
		get { return EngineEfficencies[2]; }
		set { EngineEfficencies[2] = value; }
	}

	public float engine4Efficency
	{
		get { return EngineEfficencies[3]; }
		set { EngineEfficencies[3] = value; }
	}

	public void setEfficencyForAllEngines(float efficency)
	{
		for (int i = 0; i < MAXENGINES; i++)
		{
			EngineEfficencies[i] = efficency;
		}
	}
}
