/*
 * Tests the replay of a recorded flight. Each test boots mission 0,0 as a Level_BaseMission, flies
 * it for a while and ends it with GameOver. The level then acts as a Level_Replay holding the
 * recorded frames. Loading the "Replay" view sets the start frame. Stepping the frame loop then
 * plays the frames back onto the aircraft, rewinds and pauses at the end. The view's buttons jump
 * to points of the recording or cycle the replay cameras.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Record the flight while playing and replay it from the replay view.</summary>
public class ReplayTests : LevelTest
{
    /// <summary>
    /// Boots, starts and flies the mission for the given seconds, then ends it so the recording can
    /// be replayed.
    /// </summary>
    static LevelScene FlyAndEnd(float seconds)
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 0), typeof(Level_BaseMission));
        level.StartMission();
        level.Run(seconds);
        level.Level.GameOver("end");
        return level;
    }

    static List<ReplayFrame> Recording(Level level)
    {
        // The frame list is private, so it is read through reflection. Renaming the field breaks
        // every test that uses this.
        return (List<ReplayFrame>)typeof(Level_Replay).GetField("replayFrames", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(level);
    }

    /// <summary>
    /// Creates a ReplayCamera scene object at a position. Important and AlwaysInclude feed into
    /// which cameras the replay picks and offers.
    /// </summary>
    static ReplayCamera Camera(string name, Vector3 position, bool important = false, bool alwaysInclude = false)
    {
        ReplayCamera camera = FrameLoop.CreateSceneObject(name, typeof(ReplayCamera)).GetComponent<ReplayCamera>();
        camera.transform.position = position;
        camera.ReplayCameraName = name;
        camera.Important = important;
        camera.AlwaysInclude = alwaysInclude;
        return camera;
    }

    [Fact]
    public void TheFlightIsRecordedAndReplayedFrameByFrameThenRewinds()
    {
        LevelScene level = FlyAndEnd(2f);
        Level_Replay replay = (Level_Replay)level.Level;
        List<ReplayFrame> frames = Recording(replay);
        GameObject aircraft = level.Aircraft.gameObject;
        // The range allows for variation in how many frames two seconds of running record.
        Assert.InRange(frames.Count, 45, 62);
        // Every frame holds an entry for each object in ReplayObjectList, with the keys in the
        // same order.
        Assert.All(frames, f => Assert.Equal(replay.ReplayObjectList, f.ObjectFrames.Keys));
        // The camera is added after the flight, so it only takes part in the replay. Being
        // important, it is the first camera chosen.
        Camera("Tower", new Vector3(200f, 980f, 0f), important: true);

        MenuMaster.instance.LoadViewImmediate("Replay");
        MenuViewReplay view = (MenuViewReplay)level.View;
        Assert.True(Master.Replay);
        Assert.Equal(1f, Time.timeScale);
        // A replay long enough starts at frame 30, and the aircraft is placed at that frame's
        // position right away.
        Assert.Equal(30, replay.replayIndex);
        Assert.Equal(frames[30].ObjectFrames[aircraft].Position, aircraft.transform.position);
        Assert.Equal("Tower", replay.ActiveReplayCamera.name);
        Assert.Equal("Tower", view.CameraTitle.text);
        Assert.Equal("Tower", level.Level.MainCamera.transform.parent.name);

        // shown starts just below the start index, so the loop runs until the index drops below
        // the last frame shown, which is the rewind. It is capped at 600 steps.
        int shown = 29;
        for (int step = 0; step < 600 && replay.replayIndex >= shown; step++)
        {
            int next = replay.replayIndex;
            FrameLoop.Step();
            // Whenever the index advances by exactly one, the aircraft must stand at the frame the
            // index pointed to before the step. A frame is applied first and the index moves on
            // after it.
            if (replay.replayIndex == next + 1)
            {
                Assert.Equal(frames[next].ObjectFrames[aircraft].Position, aircraft.transform.position);
                shown = next;
            }
        }
        // Playback stops at the second-to-last frame. It then rewinds to frame 30 and pauses by
        // setting the time scale to 0.
        Assert.Equal(frames.Count - 2, shown);
        Assert.Equal(frames[30].ObjectFrames[aircraft].Position, aircraft.transform.position);
        Assert.Equal(0f, Time.timeScale);

        // PlayPause resumes from the pause. Back leaves replay mode and sets the time scale back
        // to 0.
        view.PlayPause();
        Assert.Equal(1f, Time.timeScale);
        view.Back();
        Assert.False(Master.Replay);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheReplayButtonsStartAtTheFifthsOfTheRecordingAndStepBackFromTheWreck()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 0), typeof(Level_BaseMission));
        level.StartMission();
        level.Run(2f);
        // The aircraft is exploded mid-flight, so the recording holds a crash. crash below is the
        // first frame in the exploded state.
        level.Aircraft.Stato = eAereoState.ESPLOSO;
        level.Run(2f);
        level.Level.GameOver("crash");
        Level_Replay replay = (Level_Replay)level.Level;
        int count = replay.ReplayFrameCount;
        int crash = Recording(replay).FindIndex(f => ((ObjectFrameAircraft)f.ObjectFrames[level.Aircraft.gameObject]).StatoAereo == eAereoState.ESPLOSO);

        MenuMaster.instance.LoadViewImmediate("Replay");
        MenuViewReplay view = (MenuViewReplay)level.View;
        // The five buttons target the starts of the five fifths of the recording.
        Action[] buttons = { view.replay_play1Click, view.replay_play2Click, view.replay_play3Click, view.replay_play4Click, view.replay_play5Click };
        for (int i = 0; i < 5; i++)
        {
            view.PlayPause();
            buttons[i]();
            int fifth = i;
            while (Mathf.FloorToInt(count / 5f * fifth) >= crash) fifth--;
            Assert.Equal(fifth == 0 ? 30 : Mathf.FloorToInt(count / 5f * fifth), replay.replayIndex);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void AReplayShorterThanASecondStartsAtItsLastFrame()
    {
        LevelScene level = FlyAndEnd(0.5f);
        Level_Replay replay = (Level_Replay)level.Level;
        // Half a second records fewer frames than the default start index of 30.
        Assert.InRange(replay.ReplayFrameCount, 1, 30);

        MenuMaster.instance.LoadViewImmediate("Replay");
        // The start index is clamped to the last frame, since 30 is out of range here.
        Assert.Equal(replay.ReplayFrameCount - 1, replay.replayIndex);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheViewButtonTakesTheNextCameraThatSeesTheAircraftThenTheFollowCamera()
    {
        // Near is important and so is chosen first. Far is never offered. FarButIncluded is even
        // farther away but is offered because of AlwaysInclude. Hidden has the layer-15 wall in
        // front of it and is skipped. Behind is offered.
        LevelScene level = FlyAndEnd(2f);
        Camera("Near", new Vector3(200f, 980f, 0f), important: true);
        Camera("Far", new Vector3(7000f, 980f, 0f));
        Camera("FarButIncluded", new Vector3(0f, 980f, 9000f), alwaysInclude: true);
        Camera("Hidden", new Vector3(0f, 980f, -400f));
        GameObject wall = new GameObject("Wall");
        wall.layer = 15;
        wall.transform.position = new Vector3(0f, 980f, -200f);
        wall.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 10f);
        Camera("Behind", new Vector3(-400f, 980f, 0f));

        MenuMaster.instance.LoadViewImmediate("Replay");
        MenuViewReplay view = (MenuViewReplay)level.View;
        Level_Replay replay = (Level_Replay)level.Level;
        Assert.Equal("Near", view.CameraTitle.text);
        view.View();
        Assert.Equal("FarButIncluded", view.CameraTitle.text);
        view.View();
        Assert.Equal("Behind", view.CameraTitle.text);
        // After the last camera, the view switches to FOLLOW. The active replay camera becomes
        // null and the main camera goes back under CameraGroup. The next press wraps round to the
        // first camera.
        view.View();
        Assert.Null(replay.ActiveReplayCamera);
        Assert.Equal("FOLLOW", view.CameraTitle.text);
        Assert.Same(level.Level.CameraGroup.transform, level.Level.MainCamera.transform.parent);
        view.View();
        Assert.Equal("Near", view.CameraTitle.text);
    }
}
