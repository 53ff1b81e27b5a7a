using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Flies a level in a test, through the start's own level scene ("level1", example/Level1.cs, which
/// holds what the scene and the prefabs of the level and the aircraft would):
/// <list type="bullet">
/// <item><see cref="Boot"/>(playBox[, levelClass]) chooses the play as the menus do
/// (Master.currentPlayBox) and loads the scene, whose Manager instantiates
/// Levels/&lt;SelectedLevelName&gt; (with levelClass on it when given, else the game's class of that
/// name); it returns once the level has started and the world around it is loaded, frozen until the
/// mission starts (once the build holds the terrain-loading view, that view has started it).</item>
/// <item><see cref="StartMission"/> starts the flight as the terrain-loading view does when the world
/// is complete (the InGame view, then Level.StartMission), unless that view already did.</item>
/// <item><see cref="Level"/> (Level.ActiveLevel), <see cref="Aircraft"/>, <see cref="View"/> (the open
/// menu view), <see cref="Run"/> (unscaled seconds) and <see cref="RunUntil"/>.</item>
/// <item><see cref="Tilt"/>(pitch, roll) holds the device as the tilt controls read it (degrees from
/// the calibrated level, InputManager.Pitch and YawNoSens: pitch below 0 pulls the nose up, roll
/// above 0 banks left); Boot holds it level.</item>
/// </list>
/// Test classes that fly derive from <see cref="LevelTest"/>, which leaves the game's static level
/// state (Master's pause, replay, game state and play, Level.ActiveLevel) as a new process has it.
/// </summary>
public sealed class LevelScene
{
    public static LevelScene Boot(PlayBox playBox, Type levelClass = null)
    {
        Reset();
        Master.CameraView = 0;
        Master.currentPlayBox = playBox;
        Scenes.LevelClass = levelClass;
        Scenes.Register();
        Application.LoadLevel("level1");
        FrameLoop.Step();
        FrameLoop.RunUntil(() => RW_Main.Airports != null && RW_Main.Airports.TrueForAll(a => GameObject.Find(a.Ident) != null), 600);
        FrameLoop.RunFrames(2);
        Tilt(0f, 0f);
        return new LevelScene();
    }

    public static void Tilt(float pitch, float roll)
    {
        float device = (InputManager.ActiveInputManager.OffsetPitch - pitch) * Mathf.Deg2Rad;
        float bank = roll * Mathf.Deg2Rad;
        Input.SetAcceleration(new Vector3(-Mathf.Cos(device) * Mathf.Cos(bank), Mathf.Sin(bank), Mathf.Sin(device) * Mathf.Cos(bank)));
    }

    /// <summary>
    /// The level state of a new process: no aircraft of another test subscribed to the pause, no
    /// level, not paused, no replay, in the menus, no play chosen, no runway or
    /// stop zone of an earlier world.
    /// </summary>
    internal static void Reset()
    {
        typeof(Master).GetField("PausedChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Level.ActiveLevel = null;
        Master.Paused = false;
        Master.Replay = false;
        Master.GameState = eGameState.MENU;
        Master.currentPlayBox = null;
        Scenes.LevelClass = null;
        RW_ILS.AllILSs.Clear();
        StopZoneDetector.aircraftIsInside = false;
        StopZoneDetector.currentZoneTag = string.Empty;
    }

    public Level Level { get { return Level.ActiveLevel; } }

    public Aircraft Aircraft { get { return Level.ActiveLevel.ActiveAircraft; } }

    public MenuView View { get { return MenuMaster.instance.ActiveMenuView; } }

    public void StartMission()
    {
        if (!Level.Started)
        {
            MenuMaster.instance.LoadViewImmediate("InGame");
            Level.StartMission();
        }
    }

    public void Run(float seconds)
    {
        FrameLoop.RunSeconds(seconds);
    }

    public bool RunUntil(Func<bool> condition, float maxSeconds)
    {
        return FrameLoop.RunUntil(condition, (int)(maxSeconds / FrameLoop.FrameTime));
    }

    /// <summary>
    /// Onto the runway axis and down its 3° glide path to the threshold on the autopilot (gear and
    /// flaps down, the throttle held for overStall times the stall speed, as the speed hold swings it),
    /// steering at the axis 1 km ahead, on the runway's heading from 25 m up, and a flare from 12 m
    /// up that slows the descent to 1 m/s at the wheels, since a firmer touch bounces off the wheel
    /// springs. In a weather's downdrafts (WeatherManager.targetRisk), which stir the vertical-speed
    /// hold to swing the nose by tens of degrees, the tilt flies the nose instead (see
    /// <see cref="SteerByTilt"/>), and is left level. byTilt flies it by the tilt alone, as a touch
    /// player does, at the speed it has (the gear, flaps and throttle left to the caller), holding its
    /// height up to the path and aiming 300 m past the threshold, since the tilt flares slower. True
    /// once the wheels touch.
    /// </summary>
    public bool LandStraightIn(float overStall = 1.3f, bool byTilt = false)
    {
        Aircraft a = Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        Transform runway = Level.MissionReferencePoint; // on the threshold, looking out along the approach
        float slope = Mathf.Tan(RW_ReferencePoint.GlidePath * Mathf.Deg2Rad);
        bool downdrafts = a.weatherManager.targetRisk > 0f;
        if (!byTilt)
        {
            im.AnimLandingGearDown();
            im.Flaps = 40f;
            im.setAutoPilot_HDG_On(true);
            im.setAutoPilot_VS_On(!downdrafts);
        }
        bool landed = RunUntil(() =>
        {
            Vector3 p = runway.InverseTransformPoint(a.transform.position) + Vector3.forward * (byTilt ? 300f : 0f);
            a.AutoPilot.hdgTarget = AxisHeading();
            if (!byTilt)
                im.Potenza = Mathf.Clamp01(0.3f + 0.05f * (overStall * a.StallSpeed - a.Velocita));
            float below = p.z * slope - p.y;
            a.AutoPilot.vsTarget = p.y < 12f ? -1f - 0.3f * p.y
                : byTilt ? Mathf.Clamp(0.3f * below - a.Velocita * slope, -a.Velocita * slope - 1.5f, 0f)
                : -overStall * a.StallSpeed * slope + Mathf.Clamp(below * 0.1f, -1.5f, 1.5f);
            if (downdrafts || byTilt)
                SteerByTilt(a.AutoPilot.vsTarget, byTilt);
            return a.Stato != eAereoState.INVOLO;
        }, 180f);
        if (downdrafts || byTilt)
            Tilt(0f, 0f);
        return landed;
    }

    /// <summary>The heading at the runway axis 1 km ahead, or the runway's own from 25 m up.</summary>
    float AxisHeading()
    {
        Transform runway = Level.MissionReferencePoint;
        Vector3 p = runway.InverseTransformPoint(Aircraft.transform.position);
        return runway.eulerAngles.y + (p.y < 25f ? 180f : Mathf.Atan2(-p.x, -1000f) * Mathf.Rad2Deg);
    }

    float trim;

    /// <summary>
    /// A frame's tilt toward the vertical speed: a pitch (degrees, nose down above 0 as the Euler
    /// angle) set by the sink rate's error and its sum over time; and, with roll, toward the runway
    /// axis (<see cref="AxisHeading"/>) by a bank of up to 30°, a degree for each degree of heading
    /// to turn, as the heading hold banks.
    /// </summary>
    public void SteerByTilt(float verticalSpeed, bool roll = true)
    {
        Aircraft a = Aircraft;
        float error = StateManager.ActiveStateManager.VerticalSpeed - verticalSpeed;
        trim = Mathf.Clamp(trim + 0.5f * error * Time.deltaTime, -10f, 10f);
        float pitch = Mathf.Clamp(trim + 1.5f * error, -10f, 10f);
        float bank = -Mathf.Clamp(Mathf.DeltaAngle(a.transform.eulerAngles.y, AxisHeading()), -30f, 30f);
        Tilt(18f * Mathf.Clamp(Mathf.DeltaAngle(a.transform.eulerAngles.x, pitch) / 10f, -1f, 1f),
            roll ? 10f * Mathf.Clamp(Mathf.DeltaAngle(a.transform.eulerAngles.z, bank) / 10f, -1f, 1f) : 0f);
    }
}

/// <summary>Base of the test classes that fly levels (see <see cref="LevelScene"/>).</summary>
public abstract class LevelTest : GameTest
{
    public override void Dispose()
    {
        base.Dispose();
        LevelScene.Reset();
    }
}
