using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>The guided steps of a campaign mission, run by Level.SetStep/NextStep.</summary>
public class MissionStepTests : LevelTest
{
    /// <summary>
    /// Runs until the condition holds (null: for the whole time), recording each message the
    /// message box shows.
    /// </summary>
    static List<string> Messages(LevelScene level, Func<bool> until, float seconds)
    {
        var shown = new List<string>();
        UILabel label = Manager.instance.GUIMessage.Label;
        bool met = level.RunUntil(() =>
        {
            if (label.text != "" && (shown.Count == 0 || shown.Last() != label.text)) shown.Add(label.text);
            return until != null && until();
        }, seconds);
        Assert.True(met || until == null);
        return shown;
    }

    static List<string> Phases(PlayBox play)
    {
        string prefix = "PHASESTEP:MissionStepStart:" + play.PlayID + ":";
        return GameAnalytics.DesignEvents.Where(e => e.StartsWith(prefix)).Select(e => e.Substring(prefix.Length)).ToList();
    }

    [Fact]
    public void ALessonRunsItsPhasesInOrderWithTheirMessagesPassingTheStepsAlreadyMet()
    {
        GameAnalytics.DesignEvents.Clear();
        PlayBox play = PlayBox.GetMission(0, 0);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        Level lesson = level.Level;
        Assert.True(level.Aircraft.ControlsDisabled);
        // The player opens the throttle, above what the preparation asks for.
        InputManager.ActiveInputManager.Potenza = 1f;

        GameObject rollAndPitch = lesson.SingleControls["Tutorial_Roll_And_Pitch"].gameObject;
        bool pitchHint = false;
        List<string> intro = Messages(level, () =>
        {
            pitchHint |= rollAndPitch.activeSelf && rollAndPitch.transform.Find("Evidence/pitch_help").gameObject.activeSelf;
            return lesson.CurrentStep.levelPhaseID > 0;
        }, 60f);
        Assert.Equal(new[] { "msg_mss_00_intro", "msg_mss_00_alt", "msg_mss_00_speed", "msg_mss_00_radar", "msg_mss_00_pitch", "msg_mss_00_roll" }, intro);
        Assert.True(pitchHint);
        Assert.True(rollAndPitch.transform.Find("Evidence/rotate_help").gameObject.activeSelf);
        Assert.True(lesson.SingleControls["Tutorial_Direction"].gameObject.activeSelf);
        Assert.False(level.Aircraft.ControlsDisabled);

        // Inside the approach distance and lined up already: the lesson passes on to the throttle,
        // which waits for the player, its hints coming in turn every 14 s. The player holds the
        // aircraft level by the tilt, toward the runway.
        List<string> waiting = Messages(level, () =>
        {
            level.SteerByTilt(0f);
            return Manager.instance.GUIMessage.Label.text.EndsWith("sol_b");
        }, 40f);
        Assert.IsType<LevelStep_ELThrottleDown>(lesson.CurrentStep);
        Assert.Equal(new[] { "msg_mss_00_powerdown", "msg_mss_00_powerdown_sol_a", "msg_mss_00_powerdown_sol_b" }, waiting);
        Assert.Equal(new[] { "00_INTRO_Start", "01_AVVICINAMENTO_Start", "02_ALLINEAMENTO_Start", "03_PREPARAZIONE_Start" }, Phases(play));

        InputManager.ActiveInputManager.Potenza = 0.5f;
        level.Run(0.1f);
        Assert.False(lesson.CurrentStep is LevelStep_ELThrottleDown);
        Assert.Equal(3, lesson.CurrentStep.levelPhaseID);
    }

    [Fact]
    public void AStallPutsTheRecoveryStepsInFrontOfTheCurrentOneWhichThenRunsAgain()
    {
        PlayBox play = PlayBox.GetMission(3, 4);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        Level mission = level.Level;
        GUIMessage box = Manager.instance.GUIMessage;
        Assert.Equal(new[] { "msg_mss_34_welcome", "msg_mss_34_welcome1", "msg_mss_34_welcome2", "msg_mss_34_welcome3", "msg_mss_34_left", "msg_mss_34_stop" },
            Messages(level, () => box.Label.text == "msg_mss_34_stop" && !box.isProcessingAMessage(), 40f));
        LevelStep landing = mission.CurrentStep;
        int index = mission.CurrentStepIndex;

        level.Aircraft.RigidBody.velocity = level.Aircraft.transform.forward * 30f;
        List<string> recovery = Messages(level, () => mission.CurrentStep is LevelStep_Stall, 5f);
        recovery.AddRange(Messages(level, () => mission.CurrentStep == landing, 60f));
        Assert.Equal(index, mission.Steps.IndexOf(landing) - 2);
        Assert.IsType<LevelStep_Stall>(mission.Steps[index]);
        // The warning, then the hints while the stall lasts, then the all clear.
        Assert.Equal(new[] { "msg_mss_34_stop", "msg_mss_stall", "msg_mss_stall_sol_a" }, recovery.Take(3));
        Assert.Equal("msg_mss_stall_ok", recovery.Last());
        Assert.False(level.Aircraft.Stallo);
        level.Run(0.2f);
        Assert.Equal("msg_mss_34_stop", box.Label.text);
    }
}
