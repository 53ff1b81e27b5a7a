using UnityEngine;

/// <summary>
/// The one path from the cockpit controls (touch panels, keyboard bindings, mission steps) to the
/// active aircraft, Level.ActiveLevel.ActiveAircraft: each control value is kept here and handed on
/// as it is set. A damaged airbrake, reverser or flap system (DamagesManager) no longer follows its
/// control. It also reads the device tilt for the tilt controls, and passes pause, resume, view
/// changes and screen sleep on to the level and the device. One instance serves every scene.
/// </summary>
public class InputManager
{
	public static readonly InputManager ActiveInputManager = new InputManager();

	/// <summary>
	/// Device pitch, in degrees, taken as level: the device held tilted back by 55 degrees until
	/// SetCalibration stores the current one (PlayerPrefs "OffsetPitch", read back by each level).
	/// </summary>
	public float OffsetPitch = -55f;

	private float potenza;
	private float flaps;
	private float airbrake;
	private float inversori;
	private float rudderValue;
	private float moveFuel;

	private static Aircraft ActiveAircraft
	{
		get { return Level.ActiveLevel.ActiveAircraft; }
	}

	#region Controls
	/// <summary>
	/// Throttle of all engines, 0 to 1.
	/// </summary>
	public float Potenza
	{
		get { return potenza; }
		set
		{
			potenza = value;
			ActiveAircraft.setPotenza(value, value, value, value);
		}
	}

	/// <summary>
	/// Flap lever, in degrees (detents 0, 10, 15, 25, 40).
	/// </summary>
	public float Flaps
	{
		get { return flaps; }
		set
		{
			flaps = value;
			if (!ActiveAircraft.damageManager.flaps.isCurrentyDamaged)
			{
				ActiveAircraft.SetFlaps(value);
			}
		}
	}

	/// <summary>
	/// Airbrake (spoilers), 0 to 1.
	/// </summary>
	public float Airbrake
	{
		get { return airbrake; }
		set
		{
			airbrake = value;
			ActiveAircraft.AirBrake = ActiveAircraft.damageManager.airBrake.isCurrentyDamaged ? 0f : value;
		}
	}

	/// <summary>
	/// Thrust reversers, 0 to 1; the aircraft takes them only on the ground (AircraftBase.SetInversori).
	/// </summary>
	public float Inversori
	{
		get { return inversori; }
		set
		{
			inversori = value;
			ActiveAircraft.SetInversori(ActiveAircraft.damageManager.inversor.isCurrentyDamaged ? 0f : value);
		}
	}

	/// <summary>
	/// Rudder, -1 (left) to 1 (right).
	/// </summary>
	public float RudderValue
	{
		get { return rudderValue; }
		set
		{
			rudderValue = value;
			ActiveAircraft.RudderValue = value;
		}
	}

	/// <summary>
	/// Fuel transfer, -1 to 1: positive moves fuel from the left tank to the right one
	/// (FuelManager.FuelMove).
	/// </summary>
	public float moveFuelValue
	{
		get { return moveFuel; }
		set
		{
			moveFuel = value;
			ActiveAircraft.FuelMoveValue = value;
		}
	}

	public eGearState StatoLandingGear
	{
		get { return ActiveAircraft.LandingGearState; }
	}

	public eAereoState StatoAereo
	{
		get { return ActiveAircraft.Stato; }
	}

	public void AnimLandingGearDown()
	{
		ActiveAircraft.SetLandingGearDown();
	}

	public void AnimLandingGearUp()
	{
		ActiveAircraft.SetLandingGearUp();
	}

	public void setDefuelLeft(bool on)
	{
		ActiveAircraft.DefuelLeft = on;
	}

	public void setDefuelRight(bool on)
	{
		ActiveAircraft.DefuelRight = on;
	}

	public void setEngineSwitch(int engine, bool on)
	{
		ActiveAircraft.goEngineManager[engine].setSwitch(on);
	}

	/// <summary>
	/// The starter button of an engine, held (true) or released.
	/// </summary>
	public void setEngineManualStarter(int engine, bool pressed)
	{
		ActiveAircraft.goEngineManager[engine].manualStarter = pressed;
	}

	public void setAutoPilot_ALT_On(bool on)
	{
		ActiveAircraft.AutoPilot.altOn = on;
	}

	public void setAutoPilot_HDG_On(bool on)
	{
		ActiveAircraft.AutoPilot.hdgOn = on;
	}

	public void setAutoPilot_SPD_On(bool on)
	{
		ActiveAircraft.AutoPilot.spdOn = on;
	}

	public void setAutoPilot_VS_On(bool on)
	{
		ActiveAircraft.AutoPilot.vsOn = on;
	}

	public void setApu(bool on)
	{
		ActiveAircraft.ApuOn = on;
	}

	public void setAntiIce(bool on)
	{
		ActiveAircraft.AntiIceOn = on;
	}

	/// <summary>
	/// The repair of one side's gear; only the failed side, lowered, can be repaired
	/// (AircraftBase.TryRepairGear).
	/// </summary>
	public void RepairGear(DamagesManager.GearInvolved gear)
	{
		ActiveAircraft.TryRepairGear(gear);
	}

	public void setAircraftOptionA(bool on)
	{
		ActiveAircraft.OptionA = on;
	}

	public void setAircraftOptionB(bool on)
	{
		ActiveAircraft.OptionB = on;
	}

	/// <summary>
	/// Start values of a new flight (called by Level.Awake once the aircraft is in place): gear,
	/// throttle, every engine in engineState with its switch to match, and flaps; the other
	/// controls and the autopilot are released.
	/// </summary>
	public void InitializeInputGUI(int gear, float power, Engine.EngineState engineState, float flaps)
	{
		ActiveAircraft.LandingGearState = (eGearState)gear;
		Airbrake = 0f;
		Inversori = 0f;
		RudderValue = 0f;
		moveFuelValue = 0f;
		setDefuelLeft(false);
		setDefuelRight(false);
		setAutoPilot_ALT_On(false);
		setAutoPilot_HDG_On(false);
		setAutoPilot_SPD_On(false);
		setAutoPilot_VS_On(false);
		Potenza = power;
		Flaps = flaps;
		for (int i = 0; i < ActiveAircraft.goEngineManager.engines.Length; i++)
		{
			setEngineSwitch(i, engineState == Engine.EngineState.Started);
			setEngineManualStarter(i, false);
			ActiveAircraft.goEngineManager[i].state = engineState;
		}
	}
	#endregion

	#region Tilt
	/// <summary>
	/// Tilt of the device in degrees, for a device held in landscape: x is the pitch from the
	/// calibrated level (positive with the top edge tilted away, which pushes the nose down), z the
	/// roll (positive turned to the left, like a wheel). The tilt is passed on as read; the flight
	/// model applies Master.Sensitivity itself.
	/// </summary>
	public Vector3 PitchYaw
	{
		get { return new Vector3(Pitch, 0f, YawNoSens); }
	}

	public float Pitch
	{
		get { return OffsetPitch - devicePitch(); }
	}

	/// <summary>
	/// Roll of the device, in degrees, positive to the left; the same as PitchYaw.z.
	/// </summary>
	public float YawNoSens
	{
		get
		{
			Vector3 gravity = Input.acceleration;
			return Mathf.Atan2(gravity.y, Mathf.Sqrt(gravity.x * gravity.x + gravity.z * gravity.z)) * Mathf.Rad2Deg;
		}
	}

	/// <summary>
	/// Takes the way the device is held now as level.
	/// </summary>
	public void SetCalibration()
	{
		OffsetPitch = devicePitch();
		PlayerPrefs.SetFloat("OffsetPitch", OffsetPitch);
	}

	// 0 held upright facing the player, -90 lying face up.
	private static float devicePitch()
	{
		Vector3 gravity = Input.acceleration;
		return Mathf.Atan2(gravity.z, -gravity.x) * Mathf.Rad2Deg;
	}
	#endregion

	#region Level and device
	public void SetPaused()
	{
		Level.ActiveLevel.SetPaused();
	}

	public void SetResumed()
	{
		Level.ActiveLevel.SetResumed();
	}

	/// <summary>
	/// The view button: the next camera view.
	/// </summary>
	public void SetViewChanged()
	{
		Level.ActiveLevel.NextCameraView();
	}

	/// <summary>
	/// Back to the base (external) view, as a long press on the view button does.
	/// </summary>
	public void SetViewBase()
	{
		Level.ActiveLevel.CameraView = 0;
		Master.CameraView = 0;
		Level.ActiveLevel.SetView(0);
		Level.ActiveLevel.ActiveCockpit(true);
	}

	/// <summary>
	/// With resetCamera, the external camera drops the pan and zoom the player gave it by touch.
	/// </summary>
	public void ResetView(bool resetCamera)
	{
		if (resetCamera)
		{
			Level.ActiveLevel.touchCamera.Reset();
		}
	}

	public void ScreenSleepNever()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void ScreenSleepSystem()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	#endregion
}
