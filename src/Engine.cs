using UnityEngine;

/// <summary>
/// One engine of the aircraft (an Engine component under its EnginesManager). The cockpit engine
/// switch and starter reach it through InputManager: turning the switch on, or holding the manual
/// starter while the switch is on, starts it (Starting for startDuration seconds, then Started);
/// turning the switch off stops it and puts out its fire. While started its spool follows
/// requestPower, and the thrust it gives is scaled by Efficency (1 = intact). Setting state to
/// Started directly, as the levels do for a flight that begins in the air, gives an engine already
/// running at its setting.
/// </summary>
public class Engine : MonoBehaviour
{
	public enum EngineState
	{
		Off,
		Starting,
		Started
	}

	/// <summary>
	/// Engine sound: volume and pitch follow the spool (0 to 1), pan the side of the aircraft it
	/// comes from (-1 left to 1 right).
	/// </summary>
	public struct EngineNoiseData
	{
		public float volume;
		public float pan;
		public float pitch;
	}

	public EngineState state = EngineState.Off;
	public float Efficency = 1f;
	[HideInInspector]
	public float requestPower;
	[HideInInspector]
	public bool manualStarter;

	/// <summary>
	/// Spool at idle; thrust grows from 0 there to 1 at full spool.
	/// </summary>
	public float idleSpool = 0.25f;
	/// <summary>
	/// Spool change per second.
	/// </summary>
	public float spoolSpeed = 0.3f;
	public float startDuration = 5f;
	public GameObject fireEffect;

	private float spool;
	private float startProgress;
	private bool switchOn;
	private bool startRequested;
	private bool onFire;

	public EngineState CurrentEngineState
	{
		get { return state; }
	}

	/// <summary>
	/// The cockpit switch's position, which a fire that stops the engine leaves on.
	/// </summary>
	public bool SwitchOn
	{
		get { return switchOn; }
	}

	public float Spool
	{
		get { return spool; }
	}

	/// <summary>
	/// Thrust given now, 0 to 1.
	/// </summary>
	public float Thrust
	{
		get
		{
			if (state != EngineState.Started)
			{
				return 0f;
			}
			return Efficency * Mathf.Clamp01((spool - idleSpool) / (1f - idleSpool));
		}
	}

	public void setSwitch(bool on)
	{
		if (on && !switchOn)
		{
			startRequested = true;
		}
		// Turning the engine off puts its fire out (the broken engine stays broken).
		if (!on && onFire)
		{
			onFire = false;
			fireEffect.SetActive(false);
		}
		switchOn = on;
	}

	void FixedUpdate()
	{
		// A start request counts only in the step that follows it, so a switch turned on while the
		// engine was already set running does not restart it later.
		bool startPressed = startRequested || manualStarter;
		startRequested = false;
		float step = spoolSpeed * Time.deltaTime;

		switch (state)
		{
			case EngineState.Off:
				// A broken or burning engine does not start.
				if (switchOn && startPressed && Efficency > 0f && !onFire)
				{
					state = EngineState.Starting;
					startProgress = 0f;
				}
				spool = Mathf.Max(0f, spool - step);
				break;
			case EngineState.Starting:
				if (!switchOn)
				{
					state = EngineState.Off;
					break;
				}
				startProgress += Time.deltaTime / startDuration;
				spool = Mathf.Max(spool, idleSpool * Mathf.Clamp01(startProgress));
				if (startProgress >= 1f)
				{
					state = EngineState.Started;
				}
				break;
			case EngineState.Started:
				if (!switchOn)
				{
					state = EngineState.Off;
					break;
				}
				float target = idleSpool + (1f - idleSpool) * Mathf.Clamp01(requestPower);
				if (spool < idleSpool)
				{
					spool = target;
				}
				else
				{
					spool += Mathf.Clamp(target - spool, -step, step);
				}
				break;
		}
	}

	/// <summary>
	/// Takes damage off the efficiency: an engine at 1 broken by 0.3 gives 70% of its thrust. At 0
	/// it stops.
	/// </summary>
	public void BrokeEngine(float damage = 1f)
	{
		Efficency = Mathf.Max(0f, Efficency - damage);
		if (Efficency == 0f)
		{
			state = EngineState.Off;
		}
	}

	/// <summary>
	/// The engine catches fire: it is broken by damage, stops, shows its fire and cannot be started
	/// while it burns; turning its switch off puts the fire out.
	/// </summary>
	public void FireEngine(float damage = 1f)
	{
		BrokeEngine(damage);
		onFire = true;
		state = EngineState.Off;
		fireEffect.SetActive(true);
	}
}
