/*
 * Drives whole levels booted from challenges through LevelScene: Flying starts challenge 0,0 in
 * the air, and OnTheRunway starts 1,1 on the ground and runs one second. Each test acts as a
 * player would, through InputManager switches, messages sent to panel controls, simulated keys or
 * direct writes to aircraft fields. It then advances game time with Run or RunUntil and reads back
 * aircraft state, UI colours and scene objects. Failures go through DamagesManager and its Damage
 * entries, repairs through the aircraft, and the weather and time editors through MenuViewInGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// On the level helper: failures and repairs, the cockpit instruments and
/// alarms, cameras and panels, the in-game weather and time editors, and the effects that follow
/// the flight.
/// </summary>
public class CockpitTests : LevelTest
{
    /// <summary>
    /// This is read at each use, so it always follows the level the current test booted.
    /// </summary>
    static InputManager Controls { get { return InputManager.ActiveInputManager; } }

    /// <summary>Challenge 0,0 (LICJ): in flight 160 m/s toward the runway, 8 km out on its glide path.</summary>
    static LevelScene Flying()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(0, 0));
        level.StartMission();
        return level;
    }

    /// <summary>Challenge 1,1 (VTBD): standing on the runway, engines running.</summary>
    static LevelScene OnTheRunway()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(1, 1));
        level.StartMission();
        // One second of running lets the level settle before the test acts.
        level.Run(1f);
        return level;
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        // Builds a named child of parent carrying a new T, for components the booted scene does
        // not already have.
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // ---------------------------------------------------------------- failures and repairs

    [Fact]
    public void Job4_ABurningEngineStopsForGoodAndItsSwitchTurnedOffPutsTheFireOut()
    {
        LevelScene level = Flying();
        Engine engine = level.Aircraft.goEngineManager[2];
        new LevelStep_DamageMotor(2, LevelStep_DamageMotor.DamageType.Explode).Init();
        // The fire step is only polled through isAccomplished; it is never run as part of a
        // mission.
        LevelStep_EngineFire fireOut = new LevelStep_EngineFire(null, 2);
        level.Run(1f);
        Assert.True(engine.fireEffect.activeSelf);
        Assert.Equal(Engine.EngineState.Off, engine.CurrentEngineState);
        Assert.Equal(0.375f, level.Aircraft.powerResult.powerFactor, 2);
        Assert.False(fireOut.isAccomplished());

        // Turning engine 2's switch off puts the fire out at once, which completes the step.
        Controls.setEngineSwitch(2, false);
        Assert.False(engine.fireEffect.activeSelf);
        Assert.True(fireOut.isAccomplished());
        // Switching back on and waiting 6 s shows an exploded engine never restarts.
        Controls.setEngineSwitch(2, true);
        level.Run(6f);
        Assert.Equal(Engine.EngineState.Off, engine.CurrentEngineState);
    }

    [Fact]
    public void ADragAcrossTheRudderSliderMovesTheRudderAndReleasedItCentres()
    {
        LevelScene level = OnTheRunway();
        // Panel 2 holds the rudder slider, which is looked up by name.
        level.Level.CurrentPanelIndex = 2;
        GameObject rudder = Manager.instance.getControl("2_Rudder").gameObject;
        rudder.SendMessage("OnPress", true);
        // A drag of a quarter of the screen width is expected to give half rudder.
        rudder.SendMessage("OnDrag", new Vector2(Screen.width / 4f, 0f));
        level.Run(1f);
        Assert.Equal(0.5f, level.Aircraft.RudderValue, 3);
        // Once released, the rudder returns near zero within 3 s.
        rudder.SendMessage("OnPress", false);
        level.Run(3f);
        Assert.InRange(level.Aircraft.RudderValue, 0f, 0.01f);
    }

    [Fact]
    public void RandomFailuresFollowTheChosenProbabilityOnlyInFlightAndBreakWhatTheirMaskNames()
    {
        LevelScene level = Flying();
        Aircraft aircraft = level.Aircraft;
        DamagesManager damages = aircraft.damageManager;
        // The failure probability is read from PlayerPrefs per aircraft. At 0, 3000 calls must
        // roll nothing.
        PlayerPrefs.SetInt("AircraftSetup_Damage" + Master.Aircraft, 0);
        for (int i = 0; i < 3000; i++) damages.DamagePool();
        Assert.DoesNotContain(FrameLoop.Logs, l => l.StartsWith("Damage:"));

        PlayerPrefs.SetInt("AircraftSetup_Damage" + Master.Aircraft, 100);
        // At 100 but in state ATTERRATOBASE nothing rolls either; only INVOLO lets failures
        // through.
        aircraft.Stato = eAereoState.ATTERRATOBASE;
        for (int i = 0; i < 3000; i++) damages.DamagePool();
        Assert.DoesNotContain(FrameLoop.Logs, l => l.StartsWith("Damage:"));
        aircraft.Stato = eAereoState.INVOLO;
        for (int i = 0; i < 3000; i++) damages.DamagePool();

        // Each failure rolled logs "Damage:" followed by its mask name. At 100, the test accepts
        // between 10 and 60 failures out of 3000 calls.
        List<string> rolled = FrameLoop.Logs.FindAll(l => l.StartsWith("Damage:"));
        Assert.True(rolled.Count >= 10 && rolled.Count <= 60, "rolled " + rolled.Count);
        // Maps mask names to the Damage each one breaks. Engine masks are checked separately.
        Dictionary<string, Damage> systems = new Dictionary<string, Damage>
        {
            { "SpeedSensor", damages.speedSensor }, { "AltitudeSensor", damages.altitudeSensor }, { "ASM", damages.asm },
            { "LeftTank", damages.leftTank }, { "RightTank", damages.rightTank }, { "AirBrake", damages.airBrake },
            { "Gear", damages.gear }, { "Flaps", damages.flaps }, { "Turn", damages.turn }, { "Inversor", damages.inversor },
            { "Deflate", damages.wheelDeflated }, { "Rudder", damages.rudder }, { "Brake", damages.brake }, { "Radar", damages.radar }
        };
        List<DamagesManager.DamageMask> available = AircraftsData.getDamagesAvailableForAircraft(Master.Aircraft);
        foreach (string line in rolled)
        {
            string mask = line.Substring("Damage:".Length);
            Assert.Contains((DamagesManager.DamageMask)Enum.Parse(typeof(DamagesManager.DamageMask), mask), available);
            // Engine masks carry a 1-based number after "Engine"; for example, Engine3 must lower
            // the efficiency of goEngineManager[2].
            if (mask.StartsWith("Engine"))
                Assert.True(aircraft.goEngineManager[int.Parse(mask.Substring(6)) - 1].Efficency < 1f);
            else
                Assert.True(systems[mask].isCurrentyDamaged, mask);
        }
        // A rudder failure deflects it by 0.5 to 1.4 in either direction.
        if (damages.rudder.isCurrentyDamaged)
            Assert.InRange(Mathf.Abs(damages.rudder.damageAmount), 0.5f, 1.4f);
    }

    [Fact]
    public void AGearRepairHoldsTheGearUnlockedThreeSecondsAndSucceedsOrFailsPerAttempt()
    {
        LevelScene level = OnTheRunway();
        Aircraft aircraft = level.Aircraft;
        Damage gear = aircraft.damageManager.gear;
        // The gear is broken on the right, no repair can succeed, and one attempt is set.
        gear.isCurrentyDamaged = true;
        aircraft.damageManager.gearInvolved = DamagesManager.GearInvolved.Right;
        gear.recoverableProbability = 0f;
        gear.numberOfAttemForRecovery = 1;

        // Trying the wrong side does nothing, and the gear stays DOWN.
        aircraft.TryRepairGear(DamagesManager.GearInvolved.Left);
        Assert.Equal(eGearState.DOWN, aircraft.LandingGearState);
        // The right side unlocks the gear for 3 s: still UNLOCK at 2.5 s and DOWN by 3.5 s. With
        // probability 0 it stays damaged.
        aircraft.TryRepairGear(DamagesManager.GearInvolved.Right);
        Assert.Equal(eGearState.UNLOCK, aircraft.LandingGearState);
        level.Run(2.5f);
        Assert.Equal(eGearState.UNLOCK, aircraft.LandingGearState);
        level.Run(1f);
        Assert.Equal(eGearState.DOWN, aircraft.LandingGearState);
        Assert.True(gear.isCurrentyDamaged);

        // With probability 1, a further attempt clears the damage and relocks the gear down.
        gear.recoverableProbability = 1f;
        aircraft.TryRepairGear(DamagesManager.GearInvolved.Right);
        level.Run(3.5f);
        Assert.False(gear.isCurrentyDamaged);
        Assert.Equal(eGearState.DOWN, aircraft.LandingGearState);
    }

    [Fact]
    public void TheGearKeyAboveTheGearSpeedLeavesTheGearUpAndShowsTheGearLimitNotice()
    {
        // Loads the key bindings and routes input through the keyboard, so Input.SetKey reaches
        // the gear key.
        InputKeys.Load(true);
        Master.InputKeyboard = true;
        LevelScene level = Flying();
        Assert.Equal(eGearState.UP, level.Aircraft.LandingGearState);
        // A speed of 150 or more is above the gear limit, so the key is refused and the GearLimit
        // hint under the generic info panel shows.
        Assert.True(StateManager.ActiveStateManager.Speed >= 150f);
        Input.SetKey(InputKeys.getKeyCodeOf("KeyGear"), true);
        level.Run(0.1f);
        Assert.Equal(eGearState.UP, level.Aircraft.LandingGearState);
        GameObject notice = level.Level.SingleControls["Tutorial_GenericInfo"].gameObject;
        Assert.True(notice.activeSelf && notice.transform.Find("Evidence/GearLimit").gameObject.activeSelf);
    }

    [Fact]
    public void AClickOnTheGearSwitchAboveTheGearSpeedShowsTheGearLimitNoticeAndBelowItLowersTheGear()
    {
        LevelScene level = Flying();
        level.Level.CurrentPanelIndex = 2;
        GameObject gearSwitch = level.Level.SingleControls["2_GearSwitch"].gameObject;
        gearSwitch.SendMessage("OnClick");
        Assert.Equal(eGearState.UP, level.Aircraft.LandingGearState);
        Assert.True(level.Level.SingleControls["Tutorial_GenericInfo"].transform.Find("Evidence/GearLimit").gameObject.activeSelf);

        // At 140 the same click starts lowering the gear, so the limit lies between 140 and 150.
        level.Aircraft.RigidBody.velocity = level.Aircraft.transform.forward * 140f;
        // A short run lets the new speed reach the state manager before the click.
        level.Run(0.1f);
        gearSwitch.SendMessage("OnClick");
        Assert.Equal(eGearState.TODOWN, level.Aircraft.LandingGearState);
    }

    // ---------------------------------------------------------------- instruments and alarms

    [Fact]
    public void Job5_TheInstrumentsShowSpeedAltitudeAttitudeAndHeadingAndTheAlarmsTheFailures()
    {
        LevelScene level = Flying();
        Aircraft aircraft = level.Aircraft;
        // One camera step moves into the cockpit, where the instruments are.
        level.Level.NextCameraView();
        Transform speed = Object.FindObjectOfType<AnalogicSpeed>().transform;
        Transform altitude = Object.FindObjectOfType<AnalogicAlt>().transform;
        Transform compass = Object.FindObjectOfType<GUI_Compass>().transform;
        Transform horizon = aircraft.GetComponentInChildren<ArtificialHorizont>().transform;
        GUI_Alarm_ASM asm = Object.FindObjectOfType<GUI_Alarm_ASM>();
        GUI_Alarm_Manager_Led led = Object.FindObjectOfType<GUI_Alarm_Manager_Led>();
        LevelScene.Tilt(0f, 10f);
        level.Run(4f);

        StateManager state = StateManager.ActiveStateManager;
        // The speed needle sits at 90° for 180 kn and turns 0.28125° per knot. For example, 160
        // m/s is 311 kn, which gives 90 + 0.28125 × 131 ≈ 126.8°.
        Assert.InRange(speed.localEulerAngles.z - (90f + 0.28125f * (state.Speed / 0.514444f - 180f)), -2f, 2f);
        // The altimeter turns 36° per 1000 ft; for example, 1000 m is 3280.8 ft, or about 118.1°.
        Assert.InRange(altitude.localEulerAngles.z - state.Altitude / 0.3048f / 1000f * 36f, -2f, 2f);
        // The compass follows the heading and the horizon turns against the roll. DeltaAngle
        // brings both into −180..180, so 359° and −1° match.
        Assert.Equal(state.AircraftEulerAngles.y, compass.localEulerAngles.z, 0);
        Assert.Equal(Mathf.DeltaAngle(0f, -aircraft.transform.eulerAngles.z), Mathf.DeltaAngle(0f, horizon.localEulerAngles.z), 1);
        Assert.Equal(asm.offColor, asm.GetComponent<UIWidget>().color);
        Assert.False(GUI_Alarm_Manager.instance.isAlarmOn);

        // A damaged ASM lights its own lamp and the master LED within 0.3 s.
        aircraft.damageManager.asm.isCurrentyDamaged = true;
        level.Run(0.3f);
        Assert.Equal(asm.onColor, asm.GetComponent<UIWidget>().color);
        Assert.Equal(led.onColor, led.GetComponent<UIWidget>().color);
    }

    [Fact]
    public void TheMasterAlarmSoundsNearTheStallAndTheFuelAlarmsWatchLevelAndBalance()
    {
        LevelScene level = Flying();
        Aircraft aircraft = level.Aircraft;
        level.Level.NextCameraView();
        GUI_Alarm_Fuel[] fuel = Object.FindObjectsOfType<GUI_Alarm_Fuel>();
        GUI_Alarm_Fuel balance = Array.Find(fuel, a => a.alarmType == GUI_Alarm_Fuel.AlarmType.asy);
        GUI_Alarm_Fuel left = Array.Find(fuel, a => a.alarmType == GUI_Alarm_Fuel.AlarmType.left);
        // Leaving 4 % of capacity in the left tank sets both the left low-fuel alarm and the
        // imbalance alarm, yet the audio alarm stays silent.
        aircraft.fuelManager.leftQuantity = 0.04f * aircraft.fuelManager.tankCapacity;
        level.Run(0.5f);
        Assert.Equal(left.onColor, left.GetComponent<UIWidget>().color);
        Assert.Equal(balance.onColor, balance.GetComponent<UIWidget>().color);
        Assert.False(aircraft.goAudioAlarm.GetComponent<AudioSource>().isPlaying);

        // With thrust at idle and the tilt applied, the aircraft slows until isNearToStall. The
        // master alarm and its sound follow within 0.3 s.
        Controls.Potenza = 0f;
        LevelScene.Tilt(-15f, 0f);
        Assert.True(level.RunUntil(() => aircraft.isNearToStall(), 30f));
        level.Run(0.3f);
        Assert.True(GUI_Alarm_Manager.instance.isAlarmOn);
        Assert.True(aircraft.goAudioAlarm.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheWipersSweepOnlyInRain()
    {
        LevelScene level = Flying();
        level.Level.NextCameraView();
        // The wiper is added by hand under the cockpit. In clear weather it stays at 0°.
        Wiper wiper = Add<Wiper>(level.Level.cockpit, "Wiper");
        level.Run(1f);
        Assert.Equal(0f, wiper.transform.localEulerAngles.y);
        RW_Weather rain = RW_WeatherSet.instance.currentWeather.Clone();
        rain.WeatherType = RW_WeatherType.Rain;
        RW_WeatherSet.instance.LoadWeather(rain, false);
        float widest = 0f;
        // Sixty steps of 0.05 s cover 3 s of rain, and the widest swing either side must reach 55
        // to 60°.
        for (int i = 0; i < 60; i++)
        {
            level.Run(0.05f);
            widest = Mathf.Max(widest, Mathf.Abs(Mathf.DeltaAngle(0f, wiper.transform.localEulerAngles.y)));
        }
        Assert.InRange(widest, 55f, 60f);
    }

    // ---------------------------------------------------------------- cameras and panels

    [Fact]
    public void Job6_TheViewCyclesExternalCockpitCockpitCameraAndTheAircraftsCameraAndPanelsFollowTheSelectors()
    {
        LevelScene level = Flying();
        Level game = level.Level;
        // Indexed by the number of presses: after i presses from view 0 the view is i % 4. Only
        // view 1 shows the cockpit, and views 1 and 2 use the cockpit camera.
        int[] cockpit = { 0, 1, 0, 0, 0 };
        for (int i = 1; i <= 4; i++)
        {
            game.NextCameraView();
            Assert.Equal(i % 4, game.CameraView);
            Assert.Equal(cockpit[i], Master.CameraView);
            Assert.Equal(i == 1, game.cockpit.activeSelf);
            Assert.Equal(i == 1 || i == 2, game.CockpitCamera.activeSelf);
        }
        // Three more presses reach view 3, where the main camera rides the aircraft's TailCamera.
        // The next press returns it to CameraGroup.
        game.NextCameraView();
        game.NextCameraView();
        game.NextCameraView();
        Assert.Same(level.Aircraft.transform.Find("TailCamera"), game.MainCamera.transform.parent);
        game.NextCameraView();
        Assert.Same(game.CameraGroup.transform, game.MainCamera.transform.parent);
        // While paused, a press leaves the view unchanged.
        Master.Paused = true;
        game.NextCameraView();
        Assert.Equal(0, game.CameraView);
        Master.Paused = false;

        // SwitchR steps through panels 1, 2 and then back to 0, showing each one.
        int[] panels = { 1, 2, 0 };
        foreach (int panel in panels)
        {
            game.SwitchR.OnPress(false);
            Assert.Equal(panel, game.CurrentPanelIndex);
            Assert.Equal(panel, game.SwitchR.SelectedIndex);
            Assert.True(game.ControlPanels[panel].activeSelf);
        }
        // SwitchL selects panel 3, deselects SwitchR with -99 and hides panel 0.
        game.SwitchL.OnPress(false);
        Assert.Equal(3, game.CurrentPanelIndex);
        Assert.Equal(-99, game.SwitchR.SelectedIndex);
        Assert.Equal(0, game.SwitchL.SelectedIndex);
        Assert.False(game.ControlPanels[0].activeSelf);
    }

    // ---------------------------------------------------------------- weather and time

    [Fact]
    public void Job7_TheWeatherEditorLoadsAPresetAndItsDialsSetTheWindThenItClosesWhenIdle()
    {
        LevelScene level = Flying();
        MenuViewInGame view = (MenuViewInGame)level.View;
        InGameMeteoEditor editor = view.MeteoEditor.GetComponent<InGameMeteoEditor>();
        view.ShowMeteoInterface();
        Assert.True(editor.gameObject.activeSelf);
        Assert.Equal(0, editor.currentMeteoSelected);

        // Preset 5 loads rain under an overcast layer at 2000 and spawns the rain effect. Left
        // idle, the editor closes within 3 s.
        MeteoEditorSelectMeteo select = editor.MeteoButtonHandle[5].GetComponent<MeteoEditorSelectMeteo>();
        select.OnClick();
        RW_Weather weather = RW_WeatherSet.instance.currentWeather;
        Assert.Equal(RW_WeatherType.Rain, weather.WeatherType);
        Assert.Equal(RW_CloudType.Overcast, weather.CloudType);
        Assert.Equal(2000f, weather.CloudsBase);
        Assert.Equal(weather.getMeteoIcon(), editor.CurrentWeatherSprite.GetComponent<UISprite>().spriteName);
        Assert.NotNull(GameObject.Find("Rain(Clone)"));
        Assert.True(level.RunUntil(() => !editor.gameObject.activeSelf, 3f));

        view.ShowMeteoInterface();
        MeteoEditorWindForceRotor force = editor.GetComponentInChildren<MeteoEditorWindForceRotor>();
        // Turning the force dial 180° switches to wind-force mode and sets the wind to 15. The
        // direction dial adds its 90° to the world wind direction, and the aircraft feels the full
        // 15.
        force.SendMessage("OnRotate", 180f);
        Assert.Equal(InGameMeteoEditor.Mode.WindForce, editor.currentMode);
        Assert.Equal(15f, level.Level.WindForce, 3);
        MeteoEditorWindRotor direction = editor.GetComponentInChildren<MeteoEditorWindRotor>();
        float before = level.Level.WindWorldDirection;
        direction.SendMessage("OnRotate", 90f);
        Assert.Equal(Mathf.DeltaAngle(0f, before + 90f), Mathf.DeltaAngle(0f, level.Level.WindWorldDirection), 2);
        Assert.Equal(15f, level.Aircraft.wind.magnitude, 2);

        // Clicking a preset again returns to meteo mode and keeps the rain. After the dials were
        // used, 3 idle seconds no longer close the editor.
        select.OnClick();
        Assert.Equal(InGameMeteoEditor.Mode.Meteo, editor.currentMode);
        Assert.Equal(RW_WeatherType.Rain, RW_WeatherSet.instance.currentWeather.WeatherType);
        level.Run(3f);
        Assert.True(editor.gameObject.activeSelf);
    }

    [Fact]
    public void TheTimeEditorsDialMovesTheSkysClockAndTheEditorClosesAfterTwoAndAHalfIdleSeconds()
    {
        LevelScene level = Flying();
        MenuViewInGame view = (MenuViewInGame)level.View;
        GameObject go = view.TimeEditor;
        InGameTimeEditor editor = go.GetComponent<InGameTimeEditor>();
        view.ShowTimeInterface();
        TimeEditorRotor rotor = go.GetComponentInChildren<TimeEditorRotor>();
        DateTime before = TOD_Sky.Instance.Cycle.DateTime;

        // The turn comes after 2 s open, yet the editor is still open 2 s later, so the turn
        // restarts the idle count.
        level.Run(2f);
        // 90° of dial is 15 minutes, which is 6° per minute.
        rotor.SendMessage("OnRotate", 90f);
        Assert.Equal(before.AddMinutes(15), TOD_Sky.Instance.Cycle.DateTime);
        Assert.Equal(TOD_Sky.Instance.Cycle.DateTime.ToString("HH:mm") + " UTC", editor.utcLabel.text);
        // The editor is still open 2 s after the turn and closed after 3 s, matching a 2.5 s idle
        // limit.
        level.Run(2f);
        Assert.True(go.activeSelf);
        level.Run(1f);
        Assert.False(go.activeSelf);
    }

    // ---------------------------------------------------------------- effects

    [Fact]
    public void Job8_DumpingFuelDrainsTheTankBehindATrailThatFadesInAndOut()
    {
        LevelScene level = Flying();
        FuelManager fuel = level.Aircraft.fuelManager;
        DefuelEffect trail = fuel.leftDefuel;
        float tank = fuel.leftQuantity;
        // With the left dump on for 3 s, the trail is fully grown and at full volume, 80 to 150 of
        // fuel is gone, and the right dump stays off.
        Controls.setDefuelLeft(true);
        level.Run(3f);
        Assert.Equal(DefuelEffect.DefuelEffectState.On, trail.state);
        Assert.Equal(trail.TrailMaxSize, trail.GetComponent<TrailRenderer>().endWidth);
        Assert.Equal(1f, trail.GetComponent<AudioSource>().volume);
        Assert.InRange(tank - fuel.leftQuantity, 80f, 150f);
        Assert.False(fuel.rightDefuel.enabled);

        // Once switched off, the trail fades over 3 s, then disables itself with its volume at 0.
        Controls.setDefuelLeft(false);
        level.Run(3f);
        Assert.Equal(DefuelEffect.DefuelEffectState.Off, trail.state);
        Assert.False(trail.enabled);
        Assert.Equal(0f, trail.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void TheFuelDumpSwitchedOnDrainsItsTankBehindItsTrailItsKeySwitchesItOffAndTheApuKeyTurnsTheApuOn()
    {
        InputKeys.Load(true);
        Master.InputKeyboard = true;
        LevelScene level = Flying();
        FuelManager fuel = level.Aircraft.fuelManager;
        // Panel 4 holds the dump switches.
        level.Level.CurrentPanelIndex = 4;
        float tank = fuel.leftQuantity;
        level.Level.SingleControls["4_DefuelLeft"].SendMessage("OnClick");
        level.Run(3f);
        Assert.Equal(DefuelEffect.DefuelEffectState.On, fuel.leftDefuel.state);
        Assert.InRange(tank - fuel.leftQuantity, 80f, 150f);

        // The left dump key toggles the running dump off, and the APU key starts the APU during
        // the same run.
        Input.SetKey(InputKeys.getKeyCodeOf("KeyFuelJetL"), true);
        Input.SetKey(InputKeys.getKeyCodeOf("KeyAPU"), true);
        level.Run(3f);
        Assert.Equal(DefuelEffect.DefuelEffectState.Off, fuel.leftDefuel.state);
        // Once the dump is off, the tank loses less than 2 in a second, so the dump no longer
        // drains it.
        tank = fuel.leftQuantity;
        level.Run(1f);
        Assert.InRange(tank - fuel.leftQuantity, 0f, 2f);
        Assert.True(level.Aircraft.ApuOn);
    }

    [Fact]
    public void TheSonicBoomSoundsOnceAboveMachOneUntilTheAircraftSlowsBelowIt()
    {
        LevelScene level = Flying();
        Aircraft aircraft = level.Aircraft;
        AudioSource boom = aircraft.transform.Find("Audios/Audio_sonicboom").GetComponent<AudioSource>();
        level.Run(0.5f);
        Assert.False(boom.isPlaying);
        // 340 m/s counts as above Mach 1, so the boom sounds. Stopped by hand while still that
        // fast, it does not sound again.
        aircraft.RigidBody.velocity = aircraft.transform.forward * 340f;
        level.Run(0.1f);
        Assert.True(boom.isPlaying);
        boom.Stop();
        level.Run(0.5f);
        Assert.False(boom.isPlaying);
    }

    [Fact]
    public void WheelSmokePuffsOnPavementAndRainFollowsAheadOfTheAircraftBelowTheClouds()
    {
        LevelScene level = OnTheRunway();
        Aircraft aircraft = level.Aircraft;
        // The smoke emitter starts silent. WheelSmoke on the front wheel turns emission on once
        // full thrust rolls it along the runway.
        Add<EllipsoidParticleEmitter>(aircraft.goWheelFront, "Smoke").emit = false;
        aircraft.goWheelFront.AddComponent<WheelSmoke>();
        Controls.Potenza = 1f;
        Assert.True(level.RunUntil(() => aircraft.goWheelFront.GetComponentInChildren<ParticleEmitter>().emit, 5f));

        RW_Weather rain = RW_WeatherSet.instance.currentWeather.Clone();
        rain.WeatherType = RW_WeatherType.Rain;
        RW_WeatherSet.instance.LoadWeather(rain, false);
        RainFollow follow = RainFollow.instance;
        level.Run(0.5f);
        Assert.True(follow.IsRaining);
        // The rain sits 50 m above the aircraft and 30 to 60 m ahead along the aircraft's own
        // forward axis.
        Vector3 ahead = aircraft.transform.InverseTransformPoint(follow.transform.position);
        Assert.Equal(50f, follow.transform.position.y - aircraft.transform.position.y, 0);
        Assert.InRange(ahead.z, 30f, 60f);
        // Lifting the aircraft to 1000 above the cloud base stops the rain.
        aircraft.SetPosition(aircraft.transform.position + Vector3.up * (Master.currentPlayBox.weather.CloudsBase + 1000f));
        level.Run(0.1f);
        Assert.False(follow.IsRaining);
    }

    [Fact]
    public void TheScriptedAircraftOfMission0603DescendsOnItsCurveThenFallsFree()
    {
        LevelScene level = Flying();
        // The object is created inactive so the curves, reference and landing time are set before
        // its components start when SetActive runs.
        GameObject go = FrameLoop.CreateSceneObject("Simulated", false, typeof(Rigidbody), typeof(AircraftSimulate));
        Add<ParticleSystem>(go, "emitter");
        AircraftSimulate simulated = go.GetComponent<AircraftSimulate>();
        // Both curves fall from 1 to 0.
        simulated.Discesa = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
        simulated.Posizione = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
        simulated.parentReference = new GameObject("reference").transform;
        simulated.TimeToLand = 10f;
        go.SetActive(true);
        // Halfway through a TimeToLand of 10 s, the aircraft is near half its target height and
        // half its target distance behind the reference, and its body is still kinematic.
        level.Run(5f);
        Vector3 local = simulated.parentReference.InverseTransformPoint(go.transform.position);
        Assert.InRange(local.y, simulated.targetH * 0.45f, simulated.targetH * 0.55f);
        Assert.InRange(-local.z, simulated.targetD * 0.45f, simulated.targetD * 0.55f);
        Assert.True(go.GetComponent<Rigidbody>().isKinematic);
        // Past TimeToLand the body turns dynamic, so it falls under physics, and it joins the
        // replay object list.
        level.Run(5.5f);
        Assert.False(go.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains(go, level.Level.ReplayObjectList);
    }
}
