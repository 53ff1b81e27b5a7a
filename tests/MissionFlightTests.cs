using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Campaign missions flown to their end through the cockpit controls (InputManager, the
/// panel selectors, the autopilot knobs' targets, the device tilt).
/// </summary>
public class MissionFlightTests : LevelTest
{
    static InputManager Controls { get { return InputManager.ActiveInputManager; } }

    /// <summary>Runs until the mission waits at a step of type T with its message shown, the pilot (if any) flying each frame.</summary>
    static void At<T>(LevelScene level, float seconds, System.Action pilot = null) where T : LevelStep
    {
        GUIMessage box = Manager.instance.GUIMessage;
        Assert.True(level.RunUntil(() => { pilot?.Invoke(); return level.Level.CurrentStep is T && box.Label.text != "" && !box.isProcessingAMessage(); }, seconds), typeof(T).Name);
    }

    static void Press(SingleControlManager control)
    {
        control.OnPress(true);
        control.OnPress(false);
    }

    /// <summary>True while the control the missions name shows the hint of that name.</summary>
    static bool Hinted(string control, string hint)
    {
        return Manager.instance.getControl(control).transform.Find("Evidence/" + hint).gameObject.activeSelf;
    }

    /// <summary>A tap on the control the missions name, as NGUI delivers it.</summary>
    static void Click(string control)
    {
        Manager.instance.getControl(control).SendMessage("OnClick");
    }

    /// <summary>A drag on the control the missions name, pressed, dragged and released as NGUI delivers it.</summary>
    static void Drag(string control, Vector2 delta)
    {
        GameObject go = Manager.instance.getControl(control).gameObject;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnDrag", delta);
        go.SendMessage("OnPress", false);
    }

    /// <summary>On the runway: full power on the reversers to a stop, then on to the Win summary.</summary>
    static void StopsOnTheReversersAndWins(LevelScene level)
    {
        Controls.Potenza = 1f;
        Controls.Inversori = 1f;
        Assert.True(level.RunUntil(() => level.Aircraft.Stato == eAereoState.ATTERRATOBASE, 60f));
        Controls.Potenza = 0f;
        EndsInWin(level, 30f);
    }

    /// <summary>After the last step the end countdown leads to Win; the player skips to the summary.</summary>
    static void EndsInWin(LevelScene level, float seconds)
    {
        Assert.True(level.RunUntil(() => level.Level.CurrentStep == null, seconds));
        float last = Time.time;
        Assert.True(level.RunUntil(() => Master.GameState == eGameState.WIN, 5f));
        Assert.InRange(Time.time - last, 2.9f, 3.1f);
        ((MenuViewInGame)level.View).Skip();
        Assert.Equal("Win", level.View.name);
    }

    /// <summary>
    /// Lesson 0000 flown by touches and the tilt alone: its speed step shows panel 0's spoiler button
    /// with the gear switch beside it, and after the landing its power step shows the throttle lever.
    /// </summary>
    [Fact]
    public void TheLandingLessonIsFlownByTouchesAndTheTiltToItsSuccess()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 0));
        level.StartMission();
        System.Action levelFlight = () => level.SteerByTilt(0f);
        At<LevelStep_Speed>(level, 60f, levelFlight);
        Assert.True(Hinted("0_Gear_And_AirBrakeBR", "brake"));
        Assert.False(Manager.instance.getControl("0_Throttle").gameObject.activeInHierarchy);
        SingleControlManager spoilers = Manager.instance.getControl("0_Gear_And_AirBrakeBR");
        spoilers.OnPress(true);
        At<LevelStep_GearDown>(level, 30f, levelFlight);
        spoilers.OnPress(false);
        Assert.True(Manager.instance.getControl("0_GearSwitch").gameObject.activeInHierarchy);
        Click("0_GearSwitch");
        Assert.True(level.LandStraightIn(byTilt: true));
        Assert.Equal("LICJ", level.Aircraft.AtterratoIn);

        At<LevelStep_ELThrottleDown>(level, 30f);
        Assert.True(Hinted("0_Throttle", "down"));
        // From the lesson's half power to idle: a quarter of the screen's height.
        Drag("0_Throttle", new Vector2(0f, -Screen.height / 4f));
        Assert.Equal(0f, Controls.Potenza);
        EndsInWin(level, 60f);
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0000_Success"));
    }

    [Fact]
    public void TheEngineStartAndTakeOffLessonIsFlownToItsSuccess()
    {
        PlayBox play = PlayBox.GetMission(0, 1);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        Level lesson = level.Level;
        Aircraft aircraft = level.Aircraft;
        Engine[] engines = aircraft.goEngineManager.engines;
        Assert.All(engines, e => Assert.Equal(Engine.EngineState.Off, e.CurrentEngineState));

        At<LevelStep_ELChangePanel>(level, 30f);
        Press(lesson.SwitchR);
        Assert.True(lesson.ControlPanels[1].activeSelf);
        Assert.Equal(1, lesson.SwitchR.SelectedIndex);
        At<LevelStep_EngineOneOn>(level, 30f);
        Assert.True(Hinted("1_EngineSwitch", "click0"));
        Controls.setEngineSwitch(0, true);
        level.Run(0.1f);
        Assert.Equal(Engine.EngineState.Starting, engines[0].CurrentEngineState);
        // Started during the next messages: the lesson passes its start step.
        At<LevelStep_EngineStartAll>(level, 30f);
        Assert.Equal(Engine.EngineState.Started, engines[0].CurrentEngineState);
        for (int i = 1; i < engines.Length; i++)
            Controls.setEngineSwitch(i, true);
        At<LevelStep_ELChangePanel>(level, 30f);
        Assert.All(engines, e => Assert.Equal(Engine.EngineState.Started, e.CurrentEngineState));
        Press(lesson.SwitchR);
        At<LevelStep_FlapsDown>(level, 30f);
        Assert.True(Hinted("2_Flaps", "down"));
        // Two detents down, an eighth of the screen's height each: 15.
        Drag("2_Flaps", new Vector2(0f, -Screen.height / 4f));
        Assert.Equal(15f, Controls.Flaps);
        At<LevelStep_ELThrottleUp>(level, 30f);
        Assert.True(Hinted("2_Throttle", "up"));
        Controls.Potenza = 1f;
        At<LevelStep_TakeOff>(level, 30f);
        Assert.True(level.RunUntil(() => aircraft.Velocita > 85f, 30f));
        LevelScene.Tilt(-15f, 0f);
        At<LevelStep_GearUp>(level, 60f);
        Assert.Equal(eAereoState.INVOLO, aircraft.Stato);
        LevelScene.Tilt(-5f, 0f);
        Controls.AnimLandingGearUp();
        At<LevelStep_FlapsUp>(level, 30f);
        Drag("2_Flaps", new Vector2(0f, Screen.height / 4f));
        Assert.Equal(0f, Controls.Flaps);
        EndsInWin(level, 60f);

        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0001_Success"));
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0001_keyTriedAlmostOne"));
        Assert.True(MissionSummary.getMission(0, 1).success);
        // Taken off when asked: the lesson never had to catch up with an early take-off.
        Assert.DoesNotContain(lesson.Steps, s => s.message != null && s.message.text == "msg_mss_01_selftakeoff");
        Assert.False(Logged("non trovato nel dizionario controlli"));
    }

    /// <summary>
    /// Turns the autopilot knob of the mode, a frame at a time, toward the figure until the step waiting on it passes:
    /// by drags of a pixel, or by holding the Keys menu's key that turns it that way.
    /// </summary>
    static void Turn(LevelScene level, bool keys, string mode, System.Func<float> toGo)
    {
        LevelStep step = level.Level.CurrentStep;
        KeyCode up = InputKeys.getKeyCodeOf("KeyAuto" + mode + "Up"), down = InputKeys.getKeyCodeOf("KeyAuto" + mode + "Down");
        Assert.True(level.RunUntil(() =>
        {
            Input.SetKey(up, keys && toGo() > 0f);
            Input.SetKey(down, keys && toGo() < 0f);
            if (!keys)
                Manager.instance.getControl("3_" + mode).SendMessage("OnDrag", new Vector2(Mathf.Sign(toGo()), 0f));
            return level.Level.CurrentStep != step;
        }, 60f), mode);
        Input.SetKey(up, false);
        Input.SetKey(down, false);
    }

    /// <summary>Switches the autopilot mode by a click on its knob, or by the Keys menu's key that presses it.</summary>
    static void PressKnob(LevelScene level, bool keys, string mode)
    {
        KeyCode on = InputKeys.getKeyCodeOf("KeyAuto" + mode + "On");
        if (keys)
            Input.SetKey(on, true);
        else
            Click("3_" + mode);
        level.Run(0.1f);
        Input.SetKey(on, false);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheAutopilotLessonIsFlownThroughTheKnobsItNamesToItsSuccess(bool keys)
    {
        InputKeys.Load(true);
        Master.InputKeyboard = keys;
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(5, 2));
        level.StartMission();
        At<LevelStep_TakeOff>(level, 30f);
        Controls.Potenza = 1f;
        Assert.True(level.RunUntil(() => level.Aircraft.Velocita > 85f, 30f));
        // The nose pulled up by the tilt, or as much by the keyboard's arrows where the keys are read.
        LevelScene.Tilt(-15f, 0f);
        Input.SetAxis("Vertical", -15f / 90f);
        At<LevelStep_GearUp>(level, 60f);
        // Climbing away on the autopilot.
        LevelScene.Tilt(0f, 0f);
        Input.SetAxis("Vertical", 0f);
        level.Aircraft.AutoPilot.hdgTarget = level.Aircraft.transform.eulerAngles.y;
        level.Aircraft.AutoPilot.vsTarget = 5f;
        Controls.setAutoPilot_HDG_On(true);
        Controls.setAutoPilot_VS_On(true);
        Controls.AnimLandingGearUp();
        At<LevelStep_FlapsDown>(level, 30f);
        Controls.Flaps = 40f;
        At<LevelStep_Autopilot_ALT>(level, 30f);
        Assert.Equal(3, level.Level.CurrentPanelIndex);
        Assert.True(Hinted("3_ALT", "rotation"));
        AircraftAutopilot autoPilot = level.Aircraft.AutoPilot;
        Turn(level, keys, "ALT", () => 1524f - autoPilot.altTarget);
        Assert.False(Hinted("3_ALT", "rotation"));
        At<LevelStep_Autopilot_HDG>(level, 30f);
        Turn(level, keys, "HDG", () => Mathf.DeltaAngle(autoPilot.hdgTarget, RW_NavigationManager.instance.NavigationState.Heading));
        At<LevelStep_Autopilot_VS>(level, 30f);
        Turn(level, keys, "VS", () => 15.24f - autoPilot.vsTarget);
        // On the vertical speed up to 2286 m, then the mode switched off and the altitude hold on.
        At<LevelStep_Autopilot>(level, 300f);
        Assert.True(Hinted("3_VS", "click0"));
        PressKnob(level, keys, "VS");
        Assert.False(Hinted("3_VS", "click0"));
        Assert.False(autoPilot.vsOn);
        At<LevelStep_Wait>(level, 30f);
        At<LevelStep_Autopilot>(level, 30f);
        PressKnob(level, keys, "ALT");
        Assert.True(autoPilot.altOn);
        At<LevelStep_Autopilot_SPD>(level, 30f);
        Turn(level, keys, "SPD", () => 462.9996f - autoPilot.spdTarget);
        EndsInWin(level, 60f);
        Assert.False(Logged("non trovato nel dizionario controlli"));
    }

    [Fact]
    public void ALandingWithTheAirbrakeFailedIsFlownToItsSuccess()
    {
        PlayBox play = PlayBox.GetMission(3, 2);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        Level mission = level.Level;
        Aircraft aircraft = level.Aircraft;
        // On the autopilot: hold the heading, slow to 85 m/s and climb to the glide path; gear and flaps down.
        aircraft.AutoPilot.hdgTarget = aircraft.transform.eulerAngles.y;
        Controls.setAutoPilot_HDG_On(true);
        aircraft.AutoPilot.spdTarget = 85f;
        Controls.setAutoPilot_SPD_On(true);
        aircraft.AutoPilot.vsTarget = 10f;
        Controls.setAutoPilot_VS_On(true);
        Controls.AnimLandingGearDown();
        Controls.Flaps = 40f;

        At<LevelStep_WaitAirbrakeFail>(level, 30f);
        Controls.Airbrake = 1f;
        level.Run(0.5f);
        Assert.Equal(0f, aircraft.AirBrake);
        Assert.False(mission.CurrentStep is LevelStep_WaitAirbrakeFail);
        Controls.Airbrake = 0f;

        System.Func<float> slope = () => (aircraft.transform.position.y - mission.MissionReferencePoint.position.y) / StateManager.ActiveStateManager.DistanceForMissionPoint();
        Assert.True(level.RunUntil(() => slope() > 0.055f, 60f));
        aircraft.AutoPilot.vsTarget = -4.5f;
        Assert.True(level.RunUntil(() => aircraft.Stato != eAereoState.INVOLO, 150f));
        Assert.Equal(play.mission.airport.Ident, aircraft.AtterratoIn);
        Assert.IsType<LevelStep_ELLandingStopTutorial>(mission.CurrentStep);
        // No airbrake: the reversers stop it.
        StopsOnTheReversersAndWins(level);

        Assert.True(play.mission.success);
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0302_Success"));
    }

    [Fact]
    public void TheLightningStrikeMissionIsFlownThroughItsMicroburstAndBlackoutToItsSuccess()
    {
        // 17 km out over the sea, below a thunderstorm's clouds: its microbursts push the aircraft down.
        PlayBox play = PlayBox.GetMission(2, 3);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        Level mission = level.Level;
        Assert.Equal(0.2f, level.Aircraft.weatherManager.targetRisk);
        Assert.Equal(5, mission.CurrentPanelIndex);

        // The strike, after the briefing: the displays go dark, the LCD panels' backups come on.
        string[] displays = { "5_01_ND_Radar", "5_02_ND_MaskAndInfo", "5_01_PFD_HorizontalDisplay", "5_02_PFD_MaskAndInfo", "2_01_HorizontalDisplay", "2_01_MaskAndInfo", "0_Radar", "0_Speed", "0_Altitude" };
        string[] lcds = { "5_00_PFD_LCD_Panel", "5_00_ND_LCD_Panel", "2_00_LCD_Panel" };
        Assert.All(lcds, c => Assert.False(Manager.instance.getControl(c).transform.GetChild(1).gameObject.activeSelf));
        Assert.True(level.RunUntil(() => mission.CurrentStep.message?.text == "msg_mss_23_thunder", 90f));
        Assert.All(displays, c => Assert.False(Manager.instance.getControl(c).gameObject.activeSelf));
        Assert.All(lcds, c => Assert.True(Manager.instance.getControl(c).transform.GetChild(1).gameObject.activeSelf));
        Assert.Equal(eAereoState.INVOLO, level.Aircraft.Stato);

        Assert.True(level.LandStraightIn());
        Assert.Equal(play.mission.airport.Ident, level.Aircraft.AtterratoIn);
        Assert.IsType<LevelStep_ELLandingStopTutorial>(mission.CurrentStep);
        Controls.Airbrake = 1f;
        StopsOnTheReversersAndWins(level);
        Assert.True(play.mission.success);
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0203_Success"));
    }

    [Fact]
    public void ATimedMissionOutOfTimeEndsInACrashWhoseSummarySavesOnlyTheTry()
    {
        // Cabin smoke over KLAS: two minutes from the smoke message to land; nobody lands here.
        PlayBox play = PlayBox.GetMission(3, 3);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        Level mission = level.Level;
        Assert.Equal(5, mission.CurrentPanelIndex);
        Assert.True(level.RunUntil(() => mission.timerEnabled, 30f));
        float started = Time.time;
        Assert.True(level.RunUntil(() => level.Aircraft.Stato == eAereoState.ESPLOSO, 130f));
        Assert.InRange(Time.time - started, 118f, 120f);
        Assert.Equal("00:00", mission.missionTimer.timeLabel.text);

        // The wreck waits for the player's skip, then the game-over summary.
        level.Run(5f);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        ((MenuViewInGame)level.View).Skip();
        level.Run(0.1f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("End", level.View.name);
        Assert.StartsWith("mission_fail_collision", mission.EndMessage);
        Assert.True(play.mission.triedAlmostOne);
        Assert.False(play.mission.success);
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0303_keyTriedAlmostOne"));
        Assert.False(PlayerPrefs.HasKey("el_mission_0303_Success"));
    }

    [Fact]
    public void TheVolcanicAshFollowsTheAircraftFromItsTakeOffAndItsEnginesFail()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(2, 5));
        level.StartMission();
        Aircraft aircraft = level.Aircraft;
        At<LevelStep_TakeOff>(level, 30f);
        Controls.Potenza = 1f;
        Assert.True(level.RunUntil(() => aircraft.Velocita > 85f, 30f));
        LevelScene.Tilt(-15f, 0f);
        Assert.True(level.RunUntil(() => aircraft.Stato == eAereoState.INVOLO && aircraft.Altitude > 30f, 30f));
        // Climbing away on the autopilot to the 914 m, 2 km out, that the take-off asks.
        LevelScene.Tilt(0f, 0f);
        Controls.AnimLandingGearUp();
        aircraft.AutoPilot.hdgTarget = aircraft.transform.eulerAngles.y;
        aircraft.AutoPilot.vsTarget = 15f;
        Controls.setAutoPilot_HDG_On(true);
        Controls.setAutoPilot_VS_On(true);
        Assert.True(level.RunUntil(() => GameObject.Find("VulcanoEffect(Clone)") != null, 120f));
        Transform ash = GameObject.Find("VulcanoEffect(Clone)").transform;
        level.Run(5f);
        Assert.Same(aircraft.transform, ash.parent);
        Assert.True((ash.position - aircraft.transform.position).magnitude < 0.01f);
        // On past it: the engines broken and on fire; panel 1, first shown now, has their switches
        // on, and one tap on each puts its fire out.
        At<LevelStep_EngineFire>(level, 30f);
        while (level.Level.CurrentPanelIndex != 1)
            Press(level.Level.SwitchR);
        level.Run(0.1f);
        for (int i = 0; i < Scenes.AircraftEngines; i++)
            if (aircraft.goEngineManager[i].fireEffect.activeSelf)
                Click("1_EngineSwitch" + (i + 1));
        Assert.True(level.RunUntil(() => !(level.Level.CurrentStep is LevelStep_EngineFire), 5f));
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void TheApuSwitchedOnThroughItsControlPassesTheApuStep()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(1, 1));
        level.StartMission();
        Level mission = level.Level;
        Aircraft aircraft = level.Aircraft;
        At<LevelStep_TakeOff>(level, 30f);
        Controls.Potenza = 1f;
        Assert.True(level.RunUntil(() => aircraft.Velocita > 85f, 30f));
        LevelScene.Tilt(-15f, 0f);
        At<LevelStep_GearUp>(level, 60f);
        LevelScene.Tilt(8f, 0f);
        Controls.AnimLandingGearUp();
        At<LevelStep_ELChangePanel>(level, 30f);
        Press(mission.SwitchL);
        Press(mission.SwitchL);
        At<LevelStep_ApuOn>(level, 30f);
        Assert.True(aircraft.damageManager.control.isCurrentyDamaged);
        Assert.True(Hinted("4_APU", "click0"));
        Click("4_APU");
        level.Run(0.1f);
        Assert.True(aircraft.ApuOn);
        Assert.False(aircraft.damageManager.control.isCurrentyDamaged);
        Assert.IsType<LevelStep_EngineStartAll>(mission.CurrentStep);
    }

    [Fact]
    public void TheAntiIceSwitchedOnThroughItsControlPassesTheIceStepAndGivesTheWheelsGripOnIce()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(2, 2));
        level.StartMission();
        Aircraft aircraft = level.Aircraft;
        WheelCollider front = aircraft.goWheelFront.GetComponent<WheelCollider>();
        WheelCollider back = aircraft.goWheelBack.GetComponent<WheelCollider>();
        At<LevelStep_AntiIce_Ok>(level, 60f);
        Assert.True(aircraft.damageManager.IceCondition);
        Assert.Equal(0f, front.sidewaysFriction.stiffness);
        Assert.Equal(0f, back.sidewaysFriction.stiffness);
        Assert.True(Hinted("4_AntiICE", "click0"));
        Click("4_AntiICE");
        level.Run(0.1f);
        Assert.True(aircraft.AntiIceOn);
        Assert.Equal(0.9f, front.sidewaysFriction.stiffness);
        Assert.Equal(0.7f, back.sidewaysFriction.stiffness);
        Assert.IsType<LevelStep_ELLandingStopTutorial>(level.Level.CurrentStep);
    }

    [Fact]
    public void AFailedGearIsRepairedThroughTheGearSwitchAndTheMissionWon()
    {
        PlayBox play = PlayBox.GetMission(0, 3);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        Level mission = level.Level;
        Aircraft aircraft = level.Aircraft;
        DamagesManager damage = aircraft.damageManager;
        // On the autopilot at 85 m/s, its track steered for the runway's axis 2 km ahead, up to the 3° glide
        // path and down along it, flaring 10 m over the runway.
        Transform runway = mission.MissionReferencePoint;
        Vector3 last = runway.InverseTransformPoint(aircraft.transform.position);
        System.Action pilot = () =>
        {
            // Where it is and where it went since the last frame, in the runway's frame (the wind moves it too).
            Vector3 at = runway.InverseTransformPoint(aircraft.transform.position), track = at - last;
            last = at;
            if (track.z < 0f)
                aircraft.AutoPilot.hdgTarget = aircraft.transform.eulerAngles.y + Mathf.DeltaAngle(Mathf.Atan2(track.x, track.z) * Mathf.Rad2Deg, Mathf.Atan2(-at.x, -2000f) * Mathf.Rad2Deg);
            aircraft.AutoPilot.vsTarget = at.z < 1000f && at.y < 10f ? -1f : Mathf.Clamp(-4.5f - 0.03f * (at.y - 0.052f * at.z), -6f, 10f);
        };
        pilot();
        aircraft.AutoPilot.spdTarget = 85f;
        Controls.setAutoPilot_HDG_On(true);
        Controls.setAutoPilot_SPD_On(true);
        Controls.setAutoPilot_VS_On(true);

        At<LevelStep_ELChangePanel>(level, 30f, pilot);
        while (mission.CurrentPanelIndex != 2)
            Press(mission.SwitchR);
        At<LevelStep_FlapsDown>(level, 30f, pilot);
        Controls.Flaps = 40f;
        At<LevelStep_GearDown>(level, 30f, pilot);
        Assert.True(Hinted("2_GearSwitch", "click0"));
        Controls.AnimLandingGearDown();
        At<LevelStep_GearRepair>(level, 30f, pilot);
        Assert.Equal(eGearState.DOWN, aircraft.LandingGearState);
        Assert.True(Hinted("2_GearSwitch", "clickr"));
        // The sound side: nothing happens.
        Click("2_RepairLeft");
        level.Run(0.5f);
        Assert.Equal(eGearState.DOWN, aircraft.LandingGearState);
        Assert.Equal(3, damage.gear.numberOfAttemForRecovery);
        Assert.IsType<LevelStep_GearRepair>(mission.CurrentStep);
        // The failed side: the mission's gear gives in at the third attempt.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(damage.gear.isCurrentyDamaged);
            Assert.True(level.RunUntil(() => { pilot(); return aircraft.LandingGearState == eGearState.DOWN; }, 10f));
            Click("2_RepairRight");
            Assert.Equal(eGearState.UNLOCK, aircraft.LandingGearState);
        }
        At<LevelStep_ELLandingAirbaseTutorial>(level, 30f, pilot);
        Assert.False(damage.gear.isCurrentyDamaged);
        Assert.True(level.RunUntil(() => { pilot(); return aircraft.Stato != eAereoState.INVOLO; }, 300f));
        Assert.Equal("TNCM", aircraft.AtterratoIn);
        // Spoilers out before full reverse, or the reversers' thrust lifts it off again.
        Controls.Airbrake = 1f;
        StopsOnTheReversersAndWins(level);
        Assert.True(play.mission.success);
    }

    [Fact]
    public void TheReversersEngagedInFlightThroughTheThrottlePassTheReverserStep()
    {
        // A desktop player's: the keyboard's throttle binding drains the reversers in flight.
        InputKeys.Load(true);
        Master.InputKeyboard = true;
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(5, 1));
        level.StartMission();
        Level mission = level.Level;
        At<LevelStep_ELThrottleUp>(level, 30f);
        Assert.True(Hinted("0_Throttle", "up"));
        // Dragged up half the screen's height, as NGUI delivers it: full power.
        Drag("0_Throttle", new Vector2(0f, Screen.height / 2f));
        Assert.False(Hinted("0_Throttle", "up"));
        Assert.Equal(1f, Controls.Potenza);
        // Past the mission's speeds, then down a screen's height to full reverse, held while it slows.
        Rigidbody body = level.Aircraft.RigidBody;
        At<LevelStep_UseInversor>(level, 30f, () => body.velocity = body.transform.forward * 490f);
        GameObject throttle = Manager.instance.getControl("0_Throttle").gameObject;
        throttle.SendMessage("OnPress", true);
        throttle.SendMessage("OnDrag", new Vector2(0f, -Screen.height));
        Assert.Equal(0f, Controls.Potenza);
        Assert.True(level.RunUntil(() => !(mission.CurrentStep is LevelStep_UseInversor), 30f));
        Assert.Equal((int)EL_Mission0501.Phases.FLYTO, mission.CurrentStep.levelPhaseID);
        Assert.InRange(StateManager.ActiveStateManager.Speed, 345f, 346f);
    }

    [Fact]
    public void TheSupersonicRunPassesItsSpeedStepAtFullPowerAndItsBrakeStepOnTheSpoilerButtonHeldAtIdle()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(5, 5));
        level.StartMission();
        Aircraft aircraft = level.Aircraft;
        Assert.IsType<Aircraft_RU145>(aircraft);
        // Level on the altitude hold at the start's 685 m, the flaps at the mission's 40; full power from the speed step.
        aircraft.AutoPilot.altTarget = aircraft.Altitude;
        Controls.setAutoPilot_ALT_On(true);
        At<LevelStep_ReachSpeed>(level, 30f);
        Controls.Potenza = 1f;
        At<LevelStep_FastBreak>(level, 120f);
        Assert.InRange(aircraft.Altitude, 600f, 770f);
        Assert.Equal(40f, aircraft.Flaps);
        // At idle, the spoiler button held: out to full before the speed falls below the mission's restart.
        Controls.Potenza = 0f;
        Manager.instance.getControl("0_Gear_And_AirBrakeBR").gameObject.SendMessage("OnPress", true);
        Assert.True(level.RunUntil(() => level.Level.CurrentStep.levelPhaseID == (int)EL_Mission0505.Phases.LAND, 10f));
        // Released, it takes them in.
        Manager.instance.getControl("0_Gear_And_AirBrakeBR").gameObject.SendMessage("OnPress", false);
        level.Run(2f);
        Assert.Equal(0f, aircraft.AirBrake);
    }

    [Fact]
    public void TheRampAndTheNoseOpenedByClicksPassTheirStepsAndTheNoseKeyClosesTheNose()
    {
        InputKeys.Load(true);
        Master.InputKeyboard = true;
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(6, 0));
        Level mission = level.Level;
        Aircraft aircraft = level.Aircraft;
        // Taxied into the loading zone, steered by the keys' axis, and stopped on the brake key.
        Transform zone = GameObject.Find("ZonaA(Clone)").transform;
        System.Action steer = () =>
        {
            Vector3 to = zone.position - aircraft.transform.position;
            Input.SetAxis("Horizontal", Mathf.Clamp(Mathf.DeltaAngle(aircraft.transform.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg) / 10f, -1f, 1f));
        };
        Controls.Potenza = 0.1f;
        Assert.True(level.RunUntil(() => { steer(); return StopZoneDetector.aircraftIsInside; }, 60f));
        Controls.Potenza = 0f;
        Input.SetAxis("Horizontal", 0f);
        Input.SetKey(InputKeys.getKeyCodeOf("KeyBrake"), true);
        At<LevelStep_EnginesNoStart>(level, 60f);
        for (int i = 0; i < Scenes.AircraftEngines; i++)
            Controls.setEngineSwitch(i, false);
        At<LevelStep_ELChangePanel>(level, 30f);
        Press(mission.SwitchL);
        Press(mission.SwitchL);
        Assert.True(level.RunUntil(() => Hinted("4_Pedana", "click0"), 30f));
        Click("4_Pedana");
        Assert.True(level.RunUntil(() => Hinted("4_Nose", "click0"), 30f));
        Assert.Equal(0f, aircraft.OptionBState);
        Click("4_Nose");
        Assert.True(level.RunUntil(() => mission.CurrentStep is LevelStep_FadeOutFadeIn, 30f));
        Assert.Equal(0f, aircraft.OptionAState);

        Input.SetKey(InputKeys.getKeyCodeOf("KeyOptionA"), true);
        Assert.True(level.RunUntil(() => aircraft.OptionAState == 1f, 30f));
        Assert.Equal(0f, aircraft.OptionBState);
    }

    [Fact]
    public void TheFuelTransferKeyHeldBalancesTheTanksAndReleasedStopsTheTransfer()
    {
        InputKeys.Load(true);
        Master.InputKeyboard = true;
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(1, 5));
        level.StartMission();
        Level mission = level.Level;
        FuelManager fuel = level.Aircraft.fuelManager;
        At<LevelStep_ELChangePanel>(level, 60f);
        while (mission.CurrentPanelIndex != 1)
            Press(mission.SwitchR);
        Assert.True(level.RunUntil(() => mission.CurrentStep.message?.text == "msg_mss_15_panel4", 60f));
        while (mission.CurrentPanelIndex != 4)
            Press(mission.SwitchL);
        At<LevelStep_ASY>(level, 30f);
        Assert.True(Hinted("4_MoveFuel", "down"));
        KeyCode key = InputKeys.getKeyCodeOf("KeyFuelMoveL");
        Input.SetKey(key, true);
        Assert.True(level.RunUntil(() => !(mission.CurrentStep is LevelStep_ASY), 300f));
        Assert.False(Hinted("4_MoveFuel", "down"));
        Assert.InRange(fuel.getTankRatio(FuelManager.TankPosition.Left) - fuel.getTankRatio(FuelManager.TankPosition.Right), -0.05f, 0f);

        Input.SetKey(key, false);
        level.Run(0.1f);
        float left = fuel.leftQuantity;
        level.Run(1f);
        Assert.Equal(0f, Controls.moveFuelValue);
        Assert.InRange(fuel.leftQuantity, left - 2f, left);
    }

    [Fact]
    public void EachMissionTheCampaignListsLoadsItsWorldAndPlays()
    {
        var failed = new System.Collections.Generic.List<string>();
        // The scenarios' missions as the campaign menu lists them (ScenarioMenuCampaign).
        for (int scenario = 0; scenario < ProductScenarioInformations.getCampaignInformations().Length; scenario++)
            foreach (MissionSummary mission in MissionSummary.getMissions(scenario))
            {
                FrameLoop.Reset();
                LevelScene level = LevelScene.Boot(PlayBox.GetMission(scenario, mission.missionIndex));
                level.Run(3f);
                string exception = FrameLoop.Logs.Find(l => l.Contains("Exception") || l.Contains("non trovato"));
                if (level.View.name == "LoadingTerrain" || !level.Level.Started || exception != null)
                    failed.Add(mission.missionId + " " + level.View.name + " " + exception);
            }
        Assert.Empty(failed);
    }

    [Fact]
    public void TheMissionsMeetTheObjectsTheyAddToTheWorld()
    {
        // 0204: the wreck lies on the threshold of the mission runway.
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(2, 4));
        Vector3 wreck = GameObject.Find("Crash(Clone)").transform.position - level.Level.MissionReferencePoint.position;
        Assert.True((wreck - Vector3.up * 0.75f).magnitude < 0.01f);

        // 0600: taxied into its loading zone, which the mission hides once reached.
        level = LevelScene.Boot(PlayBox.GetMission(6, 0));
        Level mission = level.Level;
        int reach = mission.Steps.FindIndex(s => s is LevelStep_ReachZone);
        Controls.Potenza = 0.1f;
        Assert.True(level.RunUntil(() => StopZoneDetector.aircraftIsInside && StopZoneDetector.currentZoneTag == "ZonaA", 60f));
        Controls.Potenza = 0f;
        Controls.Airbrake = 1f;
        Assert.True(level.RunUntil(() => mission.CurrentStepIndex > reach + 1, 60f));
        Assert.False(StopZoneDetector.zoneDetector.GetComponent<Renderer>().enabled);

        // 0602: the net is the "rete" that brakes a slow aircraft, which goes on unharmed.
        level = LevelScene.Boot(PlayBox.GetMission(6, 2));
        Transform net = GameObject.Find("Rete").transform.Find("rete");
        level.Aircraft.SetPosition(net.position);
        level.Aircraft.RigidBody.velocity = level.Aircraft.transform.forward * 50f;
        level.Run(1f);
        Assert.True(net.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(eAereoState.INVOLO, level.Aircraft.Stato);
    }

    [Fact]
    public void TheLandingTrafficOf0603PassesOverThePlayerDuringTheLookUpAndLiesOnTheRunwayBeforeTheCrashMessages()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(6, 3));
        Level mission = level.Level;
        Transform traffic = Object.FindObjectOfType<AircraftSimulate>().transform;
        // Looking up from 8 to 13 s, the controls off: it passes right over the player, a few hundred metres up.
        float nearest = float.MaxValue, above = 0f;
        bool disabled = false;
        Assert.True(level.RunUntil(() =>
        {
            Vector3 over = traffic.position - level.Aircraft.transform.position;
            float across = new Vector2(over.x, over.z).magnitude;
            if (mission.LevelTime >= 8f && across < nearest)
            {
                nearest = across;
                above = over.y;
                disabled = level.Aircraft.ControlsDisabled;
            }
            return mission.LevelTime >= 13f;
        }, 20f));
        Assert.True(disabled);
        Assert.InRange(nearest, 0f, 50f);
        Assert.InRange(above, 100f, 500f);

        // Down on the runway where it falls (its hull across the strip's top), before the crash messages at 70 s.
        Rigidbody body = traffic.GetComponent<Rigidbody>();
        Assert.True(level.RunUntil(() => !body.isKinematic, 60f));
        Assert.True(mission.LevelTime < 70f);
        BoxCollider runway = GameObject.Find(Master.currentPlayBox.mission.airport.Ident).GetComponentsInChildren<BoxCollider>().Single(b => b.name == "runway");
        BoxCollider hull = traffic.GetComponent<BoxCollider>();
        Vector3 on = runway.transform.InverseTransformPoint(traffic.position);
        Assert.InRange(on.y, -hull.size.y / 2f, hull.size.y / 2f);
        Assert.InRange(Mathf.Abs(on.x), 0f, (runway.size.x + hull.size.x) / 2f);
        Assert.InRange(Mathf.Abs(on.z), 0f, runway.size.z / 2f);
    }

    [Fact]
    public void The0605RN123WithItsCargoStandsOnItsWheelsWhicheverFramePlayIsTappedOn()
    {
        // Its 300 t dropped onto the wheels at the start, Play tapped 0 to 5 frames after the world is loaded.
        for (int frames = 0; frames < 6; frames++)
        {
            LevelScene level = LevelScene.Boot(PlayBox.GetMission(6, 5));
            FrameLoop.RunFrames(frames);
            level.StartMission();
            WheelCollider[] wheels = new[] { level.Aircraft.goWheelFront, level.Aircraft.goWheelBack, level.Aircraft.goWheelLeft, level.Aircraft.goWheelRight }.Select(w => w.GetComponent<WheelCollider>()).ToArray();
            float lowest = float.MaxValue;
            level.RunUntil(() =>
            {
                foreach (WheelCollider wheel in wheels)
                    if (wheel.GetGroundHit(out WheelHit hit))
                        lowest = Mathf.Min(lowest, wheel.transform.position.y - hit.point.y);
                return false;
            }, 3f);
            Assert.Equal(eAereoState.ATTERRATOBASE, level.Aircraft.Stato);
            Assert.All(wheels, w => Assert.True(w.GetGroundHit(out WheelHit hit)));
            Assert.InRange(lowest, 0.3f, 0.8f);
        }
    }

    [Fact]
    public void TheMissionAfterTheFailedGearMissionStartsWithItsGearSoundAndPlays()
    {
        // 0003 fails the right gear of its R340; 0004's R340, another copy of the same prefab, starts sound.
        LevelScene.Boot(PlayBox.GetMission(0, 3)).StartMission();
        Assert.True(Level.ActiveLevel.ActiveAircraft.damageManager.gear.isCurrentyDamaged);
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 4));
        level.StartMission();
        Assert.False(level.Aircraft.damageManager.gear.isCurrentyDamaged);
        level.Run(10f);
        Assert.Equal(eAereoState.ATTERRATOBASE, level.Aircraft.Stato);
    }
}
