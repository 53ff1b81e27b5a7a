using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 2: campaign missions flown to their end through the cockpit controls (InputManager, the
/// panel selectors, the autopilot knobs' targets, the device tilt).
/// </summary>
public class MissionFlightTests : LevelTest
{
    static InputManager Controls { get { return InputManager.ActiveInputManager; } }

    /// <summary>Runs until the mission waits at a step of type T with its message shown.</summary>
    static void At<T>(LevelScene level, float seconds) where T : LevelStep
    {
        GUIMessage box = Manager.instance.GUIMessage;
        Assert.True(level.RunUntil(() => level.Level.CurrentStep is T && box.Label.text != "" && !box.isProcessingAMessage(), seconds), typeof(T).Name);
    }

    static void Press(SingleControlManager control)
    {
        control.OnPress(true);
        control.OnPress(false);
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
        Controls.Flaps = 12.5f;
        At<LevelStep_ELThrottleUp>(level, 30f);
        Controls.Potenza = 1f;
        At<LevelStep_TakeOff>(level, 30f);
        Assert.True(level.RunUntil(() => aircraft.Velocita > 85f, 30f));
        LevelScene.Tilt(-15f, 0f);
        At<LevelStep_GearUp>(level, 60f);
        Assert.Equal(eAereoState.INVOLO, aircraft.Stato);
        LevelScene.Tilt(-5f, 0f);
        Controls.AnimLandingGearUp();
        At<LevelStep_FlapsUp>(level, 30f);
        Controls.Flaps = 0f;
        EndsInWin(level, 60f);

        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0001_Success"));
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0001_keyTriedAlmostOne"));
        Assert.True(MissionSummary.getMission(0, 1).success);
        // Taken off when asked: the lesson never had to catch up with an early take-off.
        Assert.DoesNotContain(lesson.Steps, s => s.message != null && s.message.text == "msg_mss_01_selftakeoff");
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
        Controls.Potenza = 1f;
        Controls.Inversori = 1f;
        Assert.True(level.RunUntil(() => aircraft.Stato == eAereoState.ATTERRATOBASE, 60f));
        Controls.Potenza = 0f;
        EndsInWin(level, 30f);

        Assert.True(play.mission.success);
        Assert.Equal(1, PlayerPrefs.GetInt("el_mission_0302_Success"));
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
}
