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
    /// level, not paused, no replay, in the menus, no play chosen.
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
    /// From a catalogue approach (on the runway axis, on its 3° glide path), flies that path on the
    /// autopilot (gear and flaps down, 1.3 times the stall speed, 4.5 m/s down) and flares from 25 m
    /// over the threshold, slowing the descent to 1 m/s at the wheels, since a firmer touch bounces off
    /// the wheel springs. True once the wheels touch.
    /// </summary>
    public bool LandStraightIn()
    {
        Aircraft a = Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        float threshold = Level.MissionReferencePoint.position.y;
        im.AnimLandingGearDown();
        im.Flaps = 40f;
        a.AutoPilot.hdgTarget = a.transform.eulerAngles.y;
        im.setAutoPilot_HDG_On(true);
        im.setAutoPilot_SPD_On(true);
        im.setAutoPilot_VS_On(true);
        return RunUntil(() =>
        {
            float height = a.transform.position.y - threshold;
            a.AutoPilot.spdTarget = 1.3f * a.StallSpeed;
            a.AutoPilot.vsTarget = height < 25f ? -1f - 0.15f * height : -4.5f;
            return a.Stato != eAereoState.INVOLO;
        }, 180f);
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
