/*
 * Flies the aircraft through LevelScene to check the flight model, each model's moving parts, and
 * what happens at touchdown and in a crash. Each test boots a challenge or a mission and starts
 * it. It then sets the active InputManager as the cockpit controls would, steps the level with Run
 * or RunUntil, and reads the outcome from the Aircraft. Approach gives the usual final at LICJ,
 * SpeedAfter and Autopilot are shared steps, and RollOut measures one landing roll so that a
 * single test can compare three of them. Several tests place, aim and launch the aircraft by hand
 * from the mission's reference point to reach a touchdown or crash directly.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// On the level helper: the flight model, the aircraft models, and the gear,
/// touchdown and crash. The controls go through InputManager as the cockpit's do.
/// </summary>
public class FlightTests : LevelTest
{
    /// <summary>
    /// The manager is read again on every use, so a test that boots two levels drives whichever
    /// level was booted last.
    /// </summary>
    static InputManager Controls { get { return InputManager.ActiveInputManager; } }

    /// <summary>
    /// The approach of challenge 0,0 (LICJ, 8 km out on the runway axis and its 3° path at 160 m/s).
    /// </summary>
    static LevelScene Approach()
    {
        // The challenge is booted and started, so the aircraft is already flying the final when
        // this returns.
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(0, 0));
        level.StartMission();
        return level;
    }

    /// <summary>Flies on for the seconds and returns the airspeed then.</summary>
    static float SpeedAfter(LevelScene level, float seconds)
    {
        // Speed is read once, at the end of the run, so two runs of the same length are compared
        // at the same moment.
        level.Run(seconds);
        return level.Aircraft.Velocita;
    }

    static void Autopilot(Aircraft aircraft, float heading, float speed, float verticalSpeed)
    {
        // Heading, speed and vertical speed are held, but altitude hold stays off, so vsTarget
        // alone sets the climb or descent.
        aircraft.AutoPilot.hdgTarget = heading;
        aircraft.AutoPilot.spdTarget = speed;
        aircraft.AutoPilot.vsTarget = verticalSpeed;
        Controls.setAutoPilot_HDG_On(true);
        Controls.setAutoPilot_SPD_On(true);
        Controls.setAutoPilot_VS_On(true);
    }

    // ---------------------------------------------------------------- flight model

    [Fact]
    public void Job1_FullPowerTakesOffPastItsSpeedPullingClimbsAndRollingTurns()
    {
        // Mission 1,1 starts parked at ENBO; the first second lets the aircraft settle in the
        // parked base state.
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(1, 1));
        level.StartMission();
        Aircraft aircraft = level.Aircraft;
        level.Run(1f);
        Assert.Equal(eAereoState.ATTERRATOBASE, aircraft.Stato);
        Assert.Equal("ENBO", aircraft.AtterratoIn);

        Controls.Potenza = 1f;
        // At full throttle the aircraft must pass 90 m/s within 20 s while still in the rolling
        // ATERRA state.
        Assert.True(level.RunUntil(() => aircraft.Velocita > 90f, 20f));
        Assert.Equal(eAereoState.ATERRA, aircraft.Stato);
        // A negative first tilt pulls the nose up, which lifts the aircraft off here.
        LevelScene.Tilt(-15f, 0f);
        Assert.True(level.RunUntil(() => aircraft.Stato == eAereoState.INVOLO, 10f));
        // Lift-off speed must be between 1.4 times the stall speed and 140 m/s.
        Assert.InRange(aircraft.Velocita, aircraft.StallSpeed * 1.4f, 140f);
        level.Run(4f);
        Assert.True(aircraft.Altitude > 50f);

        float heading = aircraft.transform.eulerAngles.y;
        // A positive second tilt rolls the aircraft into a turn; a heading that moves from 90° to
        // 80° gives a DeltaAngle of −10, which passes the check against −5.
        LevelScene.Tilt(-3f, 30f);
        level.Run(4f);
        Assert.True(Mathf.DeltaAngle(heading, aircraft.transform.eulerAngles.y) < -5f);
        Assert.Equal(eAereoState.INVOLO, aircraft.Stato);
    }

    [Fact]
    public void FlapsSetStallSpeedDragAndLiftByTheirBandsAndAHalfwayValueKeepsThePrevious()
    {
        Aircraft aircraft = LevelScene.Boot(PlayBox.GetChallenger(0, 0)).Aircraft;
        // Each flap angle is a band boundary, so the stall speeds and drag values are exact
        // entries of the table.
        float[] flaps = { 0f, 10f, 15f, 25f, 40f };
        float[] stall = { 75f, 73f, 71f, 69f, 67f };
        float[] drag = { 95f, 100f, 120f, 140f, 160f };
        for (int i = 0; i < flaps.Length; i++)
        {
            Controls.Flaps = flaps[i];
            Assert.Equal(stall[i], aircraft.StallSpeed);
            Assert.Equal(drag[i], aircraft.CoefficienteAerodinamica);
        }
        Controls.Flaps = 10f;
        // Moving from 10° to 32.5°, which lies between two set angles, leaves the drag at the 10°
        // value of 100, and the flap lift reads zero.
        Controls.Flaps = 32.5f;
        Assert.Equal(100f, aircraft.CoefficienteAerodinamica);
        Assert.True(aircraft.CoefficientePortanzaFlap == 0f);
    }

    [Fact]
    public void GearSpoilersAndFlapsAddDragInFlightWhileReversersAreRefusedThere()
    {
        // Two separate levels from the same start give a clean run and a dirty run over the same
        // 10 s.
        LevelScene clean = Approach();
        float cleanSpeed = SpeedAfter(clean, 10f);

        LevelScene dirty = Approach();
        Controls.AnimLandingGearDown();
        Controls.Airbrake = 1f;
        Controls.Flaps = 40f;
        Controls.Inversori = 1f;
        // Reversers are also requested in flight, and the recorded replay frame shows that input
        // held at 0.
        Assert.Equal(0f, ((ObjectFrameAircraft)dirty.Aircraft.RecordReplayFrame()).inversori);
        float dirtySpeed = SpeedAfter(dirty, 10f);
        Assert.Equal(eGearState.DOWN, dirty.Aircraft.LandingGearState);
        // The dirty run must end more than 20 m/s slower than the clean one; on failure the
        // message prints both speeds.
        Assert.True(dirtySpeed < cleanSpeed - 20f, dirtySpeed + " vs " + cleanSpeed);
    }

    [Fact]
    public void BelowTheStallSpeedItStallsAndTheNoseFalls()
    {
        LevelScene level = Approach();
        Aircraft aircraft = level.Aircraft;
        // With power off and the nose pulled up by 20°, speed bleeds away until the stall flag is
        // set, within a minute.
        Controls.Potenza = 0f;
        LevelScene.Tilt(-20f, 0f);
        Assert.True(level.RunUntil(() => aircraft.Stallo, 60f));
        Assert.True(aircraft.Velocita < aircraft.StallSpeed);
        // After the controls are released, 16 s later the nose must point down with forward.y
        // below −0.3 (about 17° below the horizon) and the aircraft must sink faster than 50 m/s.
        LevelScene.Tilt(0f, 0f);
        level.Run(16f);
        Assert.True(aircraft.transform.forward.y < -0.3f);
        Assert.True(aircraft.RigidBody.velocity.y < -50f);
    }

    [Fact]
    public void WindPushesTheAircraftDownwindAndGustsRiseWithIt()
    {
        // A calm run with the same autopilot settings gives the path that the windy run is
        // compared against.
        LevelScene calm = Approach();
        float heading = calm.Aircraft.transform.eulerAngles.y;
        Autopilot(calm.Aircraft, heading, 160f, 0f);
        Vector3 calmStart = calm.Aircraft.transform.position;
        calm.Run(10f);
        Vector3 calmPath = calm.Aircraft.transform.position - calmStart;

        LevelScene windy = Approach();
        Autopilot(windy.Aircraft, heading, 160f, 0f);
        Vector3 start = windy.Aircraft.transform.position;
        // The wind blows at 20 towards heading + 90°; the gust duration follows 0.5 + speed / 6,
        // which here is 0.5 + 3.333 = 3.833 s.
        windy.Level.UpdateWindSetting(20f, heading + 90f);
        Assert.Equal(0.5f + 20f / 6f, windy.Aircraft.rafficaDuration, 3);
        Assert.InRange(windy.Aircraft.rafficaStrength, 0.11f, 0.12f);
        windy.Run(10f);
        Vector3 path = windy.Aircraft.transform.position - start;
        // Only the part of the path difference along heading + 90° counts; 150 to 200 m over 10 s
        // is an average push of 15 to 20 m/s in a wind of 20.
        float drift = Vector3.Dot(path - calmPath, Quaternion.Euler(0f, heading + 90f, 0f) * Vector3.forward);
        Assert.InRange(drift, 150f, 200f);
    }

    [Fact]
    public void TheAutopilotHoldsHeadingSpeedAndAltitudeAndLetsGoOnTheGround()
    {
        LevelScene level = Approach();
        Aircraft aircraft = level.Aircraft;
        level.Run(0.5f);
        // The target heading is 30° off the current heading, the target speed is 130 m/s, and
        // altitude is held where it stands.
        float heading = aircraft.transform.eulerAngles.y + 30f;
        Autopilot(aircraft, heading, 130f, 0f);
        aircraft.AutoPilot.altTarget = aircraft.Altitude;
        Controls.setAutoPilot_ALT_On(true);
        level.Run(60f);
        Assert.InRange(Mathf.DeltaAngle(heading, aircraft.transform.eulerAngles.y), -2f, 2f);
        // Speed must stay within 8 m/s of the target; on failure the message also shows the
        // altitude error.
        Assert.True(aircraft.Velocita > 122f && aircraft.Velocita < 138f, aircraft.Velocita + " alt " + (aircraft.Altitude - aircraft.AutoPilot.altTarget));
        Assert.InRange(aircraft.Altitude - aircraft.AutoPilot.altTarget, -30f, 30f);

        // With altitude hold off, the vsTarget of −5 takes over; 15 s are allowed for the descent
        // to settle, and over the next 10 s a drop of 35 to 65 m means an average of −3.5 to −6.5
        // m/s.
        Controls.setAutoPilot_ALT_On(false);
        aircraft.AutoPilot.vsTarget = -5f;
        level.Run(15f);
        float height = aircraft.transform.position.y;
        level.Run(10f);
        Assert.InRange((aircraft.transform.position.y - height) / 10f, -6.5f, -3.5f);
    }

    // ---------------------------------------------------------------- the models

    [Fact]
    public void Job2_EachModelMovesItsOwnSurfacesFlapsAndReversers()
    {
        // R340: base flap table, spoilers 40° and reverser doors turning about y.
        LevelScene r340 = LevelScene.Boot(PlayBox.GetChallenger(1, 1));
        r340.StartMission();
        r340.Run(1f);
        Aircraft aircraft = r340.Aircraft;
        Assert.IsType<Aircraft_R340>(aircraft);
        Controls.Flaps = 0f;
        // With the flaps at zero, this model's drag must be its clean value of 95.
        Assert.Equal(95f, aircraft.CoefficienteAerodinamica);
        Controls.Airbrake = 1f;
        Controls.Inversori = 1f;
        // Six seconds let the spoilers and the reverser doors finish moving.
        r340.Run(6f);
        // A local x angle of 320° is −40°, so the spoiler stands at 40°.
        Assert.Equal(320f, aircraft.goSpoilersx[0].transform.localEulerAngles.x, 1);
        // The two door sets turn opposite ways: 24° and 336°, which is −24°.
        Assert.Equal(24f, aircraft.InversorsPositive[0].localEulerAngles.y, 1);
        Assert.Equal(336f, aircraft.InversorsNegative[0].localEulerAngles.y, 1);

        // RN123: its own flap table and reversers sliding back.
        LevelScene rn123 = LevelScene.Boot(PlayBox.GetChallenger(6, 7));
        rn123.StartMission();
        rn123.Run(1f);
        aircraft = rn123.Aircraft;
        Assert.IsType<Aircraft_RN123>(aircraft);
        Controls.Flaps = 0f;
        // This model's clean drag comes from its own table: 120.
        Assert.Equal(120f, aircraft.CoefficienteAerodinamica);
        Controls.Inversori = 1f;
        rn123.Run(6f);
        // Its reversers slide rather than turn: when open, the scale x is 1.06 and the local z
        // position is 1.
        Assert.Equal(1.06f, aircraft.InversorsPositive[0].localScale.x, 2);
        Assert.Equal(1f, aircraft.InversorsPositive[0].localPosition.z, 1);
    }

    [Fact]
    public void TheRN123NoseOpensOnlyStoppedWithEnginesOffAndShutsEnginesStartedWhileOpen()
    {
        // Engines running: the request is refused and taken back.
        LevelScene running = LevelScene.Boot(PlayBox.GetChallenger(6, 7));
        running.StartMission();
        running.Run(1f);
        // The panel index is set before the control is fetched, and the control's name carries
        // that panel's number as its prefix.
        running.Level.CurrentPanelIndex = 4;
        SingleControlManager_Switch nose = (SingleControlManager_Switch)Manager.instance.getControl("4_Nose");
        // The click asks for the nose to open with the engines running; 0.1 s later option A is
        // off and the switch has been unchecked again.
        nose.OnClick();
        running.Run(0.1f);
        Assert.False(running.Aircraft.OptionA);
        Assert.False(nose.Checked);
        Assert.True(((Aircraft_RN123)running.Aircraft).NoseIsClosed());

        // Challenge 6,6 is the case where the nose may open: options A and B are set through the
        // input manager.
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(6, 6));
        level.StartMission();
        Aircraft_RN123 aircraft = (Aircraft_RN123)level.Aircraft;
        level.Run(1f);
        Controls.setAircraftOptionA(true);
        Controls.setAircraftOptionB(true);
        level.Run(1f);
        // After one second OptionAState is part way, so the nose moves over time; once it is fully
        // open, the state is back at 0.
        Assert.InRange(aircraft.OptionAState, 0.1f, 0.9f);
        level.Run(2f);
        Assert.True(aircraft.NoseIsOpened());
        Assert.True(aircraft.PedanaIsOpened());
        Assert.Equal(0f, aircraft.OptionAState);

        SingleControlManager_Switch engineSwitch = (SingleControlManager_Switch)Manager.instance.getControl("1_EngineSwitch1");
        // Starting engine 1 with the nose open is accepted at first, but within 6 s the engine is
        // off again and the switch is unchecked.
        engineSwitch.OnClick();
        Assert.True(engineSwitch.Checked);
        level.Run(6f);
        Assert.Equal(Engine.EngineState.Off, aircraft.goEngineManager[0].CurrentEngineState);
        Assert.False(engineSwitch.Checked);
    }

    // ---------------------------------------------------------------- gear, touchdown, crash

    [Fact]
    public void Job3_ALandingOnTheRunwayBrakesToAStopAtTheAirport()
    {
        LevelScene level = Approach();
        Aircraft aircraft = level.Aircraft;
        // LandStraightIn must leave the gear down and record LICJ as the airport of the landing.
        Assert.True(level.LandStraightIn());
        Assert.Equal(eGearState.DOWN, aircraft.LandingGearState);
        Assert.Equal("LICJ", aircraft.AtterratoIn);

        // Full power with the reversers engaged gives reverse thrust; after the stop, 3 s at idle
        // check that the aircraft stays still.
        Controls.Potenza = 1f;
        Controls.Inversori = 1f;
        Assert.True(level.RunUntil(() => aircraft.Stato == eAereoState.ATTERRATOBASE, 60f));
        Controls.Potenza = 0f;
        level.Run(3f);
        Assert.True(aircraft.Velocita < 1f);
        // Speed hold must have switched itself off on the ground.
        Assert.False(aircraft.AutoPilot.spdOn);
        // Every wheel must be whole; on failure the message lists the log lines about breaking or
        // landing.
        foreach (Wheel wheel in aircraft.GetComponentsInChildren<Wheel>())
            Assert.False(wheel.broken, wheel.name + string.Join("|", FrameLoop.Logs.FindAll(l => l.Contains("Broke") || l.Contains("Atterr"))));
        WheelHit hit;
        Assert.True(aircraft.goWheelBack.GetComponent<WheelCollider>().GetGroundHit(out hit));
        Assert.Equal("runway", hit.collider.name);
    }

    /// <summary>
    /// The roll from the touchdown of a straight-in landing at 1.5 times the stall speed (96 m/s in the
    /// R340) to a stop, in metres, at idle or with the throttle lever pulled back a screen's height and
    /// held, no spoilers out, with the reversers failed or not; the aircraft stays on the runway.
    /// </summary>
    static float RollOut(bool pulled, bool reversersFailed)
    {
        LevelScene level = Approach();
        Aircraft aircraft = level.Aircraft;
        // The reverser damage is set before the landing, so it applies from touchdown on.
        aircraft.damageManager.inversor.isCurrentyDamaged = reversersFailed;
        // The landing helper is given the factor 1.5, which is applied to the stall speed for the
        // touchdown.
        Assert.True(level.LandStraightIn(1.5f));
        // Heading hold is released, so the autopilot does not steer during the roll.
        Controls.setAutoPilot_HDG_On(false);
        Controls.Potenza = 0f;
        Vector3 touchdown = aircraft.transform.position;
        if (pulled)
        {
            // The lever gets the same OnPress and OnDrag messages that touch input sends, dragged
            // down by a full screen height and never released, so it stays held for the whole
            // roll.
            GameObject throttle = Manager.instance.getControl("0_Throttle").gameObject;
            throttle.SendMessage("OnPress", true);
            throttle.SendMessage("OnDrag", new Vector2(0f, -Screen.height));
        }
        // climb tracks the highest point above the touchdown during the roll; a bounce of 0.5 m or
        // more fails the check.
        float climb = 0f;
        Assert.True(level.RunUntil(() =>
        {
            climb = Mathf.Max(climb, aircraft.transform.position.y - touchdown.y);
            return aircraft.Velocita < 1f;
        }, 120f));
        Assert.True(climb < 0.5f);
        // The result is the straight-line distance from the touchdown point to the point where the
        // aircraft stopped.
        return (aircraft.transform.position - touchdown).magnitude;
    }

    [Fact]
    public void TheThrottleLeverPulledBackOnTheGroundShortensTheLandingRollOnTheRunwayUnlessTheReversersFailed()
    {
        // With working reversers, the pulled lever must shorten the roll by more than 20%; with
        // failed reversers it must stay within 5% of the idle roll or run longer, so the
        // shortening comes from the reversers.
        float idle = RollOut(false, false);
        Assert.True(RollOut(true, false) < 0.8f * idle);
        Assert.True(RollOut(true, true) > 0.95f * idle);
    }

    [Fact]
    public void TouchingDownBeforeTheGearIsLockedWrecksTheAircraftAndSkipEndsInGameOver()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(0, 0));
        level.StartMission();
        Aircraft aircraft = level.Aircraft;
        Controls.AnimLandingGearDown();
        level.Run(1f);
        // The first wheel touch, as Wheel reports it.
        aircraft.Atterraggio(new GameObject("runway").AddComponent<BoxCollider>(), aircraft.goWheelBack.GetComponent<Wheel>(), new WheelHit());
        // Atterraggio is called directly with a new runway collider and the back wheel, so the
        // first touch happens without flying down; one state change later, 0.05 s on, comes the
        // wreck.
        Assert.Equal(eAereoState.ATTERRAGGIO, aircraft.Stato);
        level.Run(0.05f);
        Assert.Equal(eAereoState.ESPLOSO, aircraft.Stato);
        Assert.Equal(eGearState.TODOWN, aircraft.LandingGearState);
        // The wreck swaps the intact model for the destroyed one and makes the rigid body
        // kinematic.
        Assert.True(aircraft.goModelDestroyed.activeSelf);
        Assert.False(aircraft.goModel.activeSelf);
        Assert.True(aircraft.RigidBody.isKinematic);

        ((MenuViewInGame)level.View).Skip();
        // Skip from the in-game view ends the level in game over.
        level.Run(0.1f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
    }

    /// <summary>
    /// In the R138 over the runway with the gear down, a touchdown on the nose wheel first,
    /// 3° nose down, and a firm one on the main wheels, 6° nose up sinking at 8 m/s, which drops the
    /// nose onto its wheel, roll on as landings.
    /// </summary>
    [Theory]
    [InlineData(-3f, 2f)]
    [InlineData(6f, 8f)]
    public void ANoseWheelFirstOrAFirmTouchdownRollsOnAsALanding(float pitch, float sink)
    {
        // The model is chosen before Approach boots, so the challenge flies an R138.
        Master.Aircraft = "R138";
        LevelScene level = Approach();
        Aircraft aircraft = level.Aircraft;
        Controls.AnimLandingGearDown();
        Controls.Flaps = 40f;
        // The test waits for the gear to lock before placing the aircraft; with the gear still
        // moving, a touch counts as a wreck, as the test above shows.
        Assert.True(level.RunUntil(() => aircraft.LandingGearState == eGearState.DOWN, 30f));
        Transform threshold = level.Level.MissionReferencePoint;
        aircraft.SetPosition(threshold.position + threshold.forward * -500f + Vector3.up * 3.5f);
        // Euler x of −pitch turns the nose up for a positive pitch, so 6 gives 6° nose up and −3
        // gives 3° nose down.
        aircraft.transform.rotation = Quaternion.LookRotation(-threshold.forward) * Quaternion.Euler(-pitch, 0f, 0f);
        // The speed is 1.25 times the stall speed along the facing, plus the sink rate straight
        // down.
        aircraft.RigidBody.velocity = -threshold.forward * (1.25f * aircraft.StallSpeed) + Vector3.down * sink;

        // Within six seconds the aircraft must be in the rolling ATERRA state with LICJ recorded
        // as the airport.
        level.Run(6f);
        Assert.Equal(eAereoState.ATERRA, aircraft.Stato);
        Assert.Equal("LICJ", aircraft.AtterratoIn);
    }

    [Theory]
    [InlineData("runway")]
    [InlineData("streettaxi")]
    [InlineData("Ocean")]
    public void AGearUpTouchdownOrADiveIntoTheGroundOrTheSeaWrecksTheAircraftAndSkipEndsInGameOver(string surface)
    {
        LevelScene level = Approach();
        Aircraft aircraft = level.Aircraft;
        Assert.Equal(eGearState.UP, aircraft.LandingGearState);
        // The threshold, looking out along the approach: 4 m over the runway sinking at 2 m/s, or a
        // 45° dive at 213 m/s from 300 m beside the runway or 20 km out over the sea.
        Transform threshold = level.Level.MissionReferencePoint;
        // For the runway, the aircraft is placed 4 m up and 500 m along the threshold's backward
        // axis, flying level at 80 m/s; for the other surfaces it is 300 m up, 600 m to the right
        // or 20000 m along forward, pitched 45° nose down at 213 m/s.
        bool runway = surface == "runway";
        aircraft.SetPosition(threshold.position + (runway ? threshold.forward * -500f + Vector3.up * 4f
            : (surface == "Ocean" ? threshold.forward * 20000f : threshold.right * 600f) + Vector3.up * 300f));
        aircraft.transform.rotation = Quaternion.LookRotation(-threshold.forward) * Quaternion.Euler(runway ? 0f : 45f, 0f, 0f);
        // The 2 m/s downward term is added in every case, on top of the speed along the facing.
        aircraft.RigidBody.velocity = aircraft.transform.forward * (runway ? 80f : 213f) + Vector3.down * 2f;

        // With the gear up, touching any of these surfaces must wreck the aircraft within 10 s.
        Assert.True(level.RunUntil(() => aircraft.Stato == eAereoState.ESPLOSO, 10f));
        // CollisionName is the name of the collider that was hit, so it matches the surface passed
        // in.
        Assert.Equal(surface, aircraft.CollisionName);
        Assert.False(aircraft.transform.Find("Colliders_Physic").gameObject.activeSelf);
        // The camera group's rotate script now follows the crash look target.
        Assert.Same(aircraft.crashLookTarget.transform, level.Level.CameraGroup.GetComponent<RotateAR2>().target);
        MenuViewInGame inGame = (MenuViewInGame)level.View;
        Assert.True(inGame.SkipButton.activeSelf);
        inGame.Skip();
        level.Run(0.1f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("End", level.View.name);
        Assert.StartsWith("challenge_fail_collision", level.Level.EndMessage);
        // The end message ends in collision_ocean only for the sea.
        Assert.Equal(surface == "Ocean", level.Level.EndMessage.EndsWith("collision_ocean"));
    }

    [Fact]
    public void TheAircraftsTriggerOnlyNotesTheSurfaceOfAnOverTriggerButWrecksItOnAnObstacle()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(1, 1));
        level.StartMission();
        level.Run(1f);
        Aircraft aircraft = level.Aircraft;
        // A 100 m box around the aircraft, made a trigger, is only noted as the surface beneath;
        // the aircraft stays in the parked base state.
        BoxCollider over = Obstacle("over_runway", aircraft);
        over.isTrigger = true;
        level.Run(0.05f);
        Assert.Same(over, aircraft.AircraftOver);
        Assert.Equal(eAereoState.ATTERRATOBASE, aircraft.Stato);

        // The same box without the trigger flag is a solid obstacle, and it wrecks the aircraft
        // under its object name.
        Obstacle("tower", aircraft);
        level.Run(0.05f);
        Assert.Equal(eAereoState.ESPLOSO, aircraft.Stato);
        Assert.Equal("tower", aircraft.CollisionName);
    }

    static BoxCollider Obstacle(string name, Aircraft aircraft)
    {
        BoxCollider box = new GameObject(name).AddComponent<BoxCollider>();
        box.transform.position = aircraft.transform.position;
        // At 100 m on each side and centred on the aircraft, the box contains the whole airframe.
        box.size = Vector3.one * 100f;
        return box;
    }

    [Fact]
    public void ATouchdownOffPavementOrTooHardBreaksTheWheelButTheRunwayTakesItAtSpeed()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(1, 1));
        level.StartMission();
        level.Run(1f);
        Aircraft aircraft = level.Aircraft;
        Wheel[] wheels = aircraft.GetComponentsInChildren<Wheel>();
        BoxCollider runway = new GameObject("runway").AddComponent<BoxCollider>();
        BoxCollider grass = new GameObject("grass").AddComponent<BoxCollider>();

        // At 80 m/s forward on the runway, wheel 0 keeps its full health of 100.
        aircraft.Velocita = 80f;
        aircraft.Atterraggio(runway, wheels[0], new WheelHit());
        // Grass breaks wheel 1 at the same speed.
        aircraft.Atterraggio(grass, wheels[1], new WheelHit());
        // With a velocity of 25 m/s straight down, wheel 2 breaks even on the runway.
        aircraft.Velocity = Vector3.down * 25f;
        aircraft.Atterraggio(runway, wheels[2], new WheelHit());
        Assert.Equal(100f, wheels[0].healt);
        Assert.True(wheels[1].broken);
        Assert.True(wheels[2].broken);
        // A broken wheel's collider radius is set to 0.
        Assert.Equal(0f, wheels[1].wheelCollider.radius);
    }

    [Fact]
    public void TheWrecksPiecesRaiseWaterOverTheSeaAndDustOverLand()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(1, 1));
        level.StartMission();
        // particleLevel is static, so it is saved here and restored in finally, and other tests
        // keep their setting.
        int particleLevel = QualitySet.particleLevel;
        QualitySet.particleLevel = 1;
        try
        {
            // 50 km out, sinking in the level's sea, and over the airport's ground under the aircraft.
            EmitOnCollisionHD overSea = Piece(new Vector3(50000f, -1f, 0f));
            // One piece is 50 km out and 1 m down; the other is 20 m above the aircraft at the
            // airport.
            EmitOnCollisionHD overLand = Piece(level.Aircraft.transform.position + Vector3.up * 20f);
            level.Run(0.5f);
            // After half a second, each piece has found out whether it is over water.
            Assert.True(overSea.water);
            Assert.False(overLand.water);

            // Each falls at 30 m/s onto the ground (layer 15) just under it, the sea's bed out there.
            foreach (EmitOnCollisionHD piece in new[] { overSea, overLand })
            {
                GameObject ground = new GameObject("ground");
                // The ground uses the terrain layer, which is the layer the collision emitter
                // reacts to.
                ground.layer = RW_WorldManager.TerrainLayer;
                ground.transform.position = piece.transform.position + Vector3.down * 1.5f;
                ground.AddComponent<BoxCollider>();
                // At 30 m/s a piece covers 6 m in the 0.2 s run, which is well past the 1.5 m gap.
                piece.GetComponent<Rigidbody>().velocity = Vector3.down * 30f;
            }
            level.Run(0.2f);
            // Water spray may appear only over the sea and dust only over land.
            Assert.NotEmpty(overSea.waterv.particles);
            Assert.Empty(overSea.dust.particles);
            Assert.NotEmpty(overLand.dust.particles);
            Assert.Empty(overLand.waterv.particles);
        }
        finally
        {
            QualitySet.particleLevel = particleLevel;
        }
    }

    static EmitOnCollisionHD Piece(Vector3 position)
    {
        // The piece is created inactive, so its components, mesh child and position are all in
        // place before it wakes; activating it last starts it from the chosen spot.
        GameObject piece = FrameLoop.CreateSceneObject("piece", false, typeof(Rigidbody), typeof(BoxCollider), typeof(ParticleSystem), typeof(EmitOnCollisionHD));
        EmitOnCollisionHD emit = piece.GetComponent<EmitOnCollisionHD>();
        GameObject mesh = new GameObject("mesh");
        mesh.AddComponent<MeshRenderer>();
        mesh.transform.parent = piece.transform;
        piece.transform.position = position;
        piece.SetActive(true);
        return emit;
    }
}
