/*
 * Boots levels from a PlayBox with LevelScene and checks the scene they build and how a mission
 * starts. It also checks how a mission wins or ends in game over or a crash, and what each end
 * saves. Two tests boot many levels in a row and compare FrameLoop's object lists, so any object a
 * load leaves behind shows up as a growing count.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Boot a level from the chosen PlayBox; its start, end and the saves they make.</summary>
public class LevelTests : LevelTest
{
    [Fact]
    public void AMissionBootsFromItsPlayBoxStartsPlayingWhenItsWorldIsLoadedAndWinsWithNoStepLeft()
    {
        PlayBox play = PlayBox.GetMission(0, 0);
        LevelScene level = LevelScene.Boot(play, typeof(Level_BaseMission));

        Level lvl = level.Level;
        // The level and aircraft objects are clones named from the mission id and from
        // Master.Aircraft.
        Assert.Equal("EL_Mission" + play.mission.missionId + "(Clone)", lvl.name);
        Assert.Equal(Master.Aircraft + "_Aircraft(Clone)", level.Aircraft.name);
        Assert.Same(lvl.Gui.transform, lvl.cockpit.transform.parent);
        Assert.Same(level.Aircraft.transform, GameObject.Find("CameraGroup").GetComponent<CameraSmooth>().Target);
        Assert.True(lvl.Shadow.activeSelf);
        Assert.Same(play.weather, RW_WeatherSet.instance.currentWeather);
        Assert.Equal(lvl.StartLatitude, RW_WorldManager.instance.CurrentLatitude);
        // Booting with an aircraft marks it as used.
        Assert.Equal(1, PlayerPrefs.GetInt("AIRCRAFT_IS_USED_" + Master.Aircraft));

        // The terrain-loading view has started it (InFlightMenuTests: frozen until then).
        level.StartMission();
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(lvl.Started);
        Assert.False(Master.Paused);
        // Six control panels, and each single control can also be looked up by its object name.
        Assert.Equal(6, lvl.ControlPanels.Length);
        Assert.Same(lvl.SwitchR, lvl.SingleControls["SwitchR"]);

        Assert.True(level.RunUntil(() => Master.GameState == eGameState.WIN, 5f));
        // With no step left, the mission wins after about 3 s of level time.
        Assert.InRange(lvl.LevelTime, 2.9f, 3.1f);
        // Success is not saved at the moment of winning. It is saved only when Skip moves to the
        // Win view, which also saves the try.
        Assert.Equal(0, PlayerPrefs.GetInt(play.mission.keySuccess));
        MenuViewInGame inGame = (MenuViewInGame)level.View;
        Assert.True(inGame.SkipButton.activeSelf);
        inGame.Skip();
        Assert.Equal("Win", level.View.name);
        Assert.Equal(1, PlayerPrefs.GetInt(play.mission.keySuccess));
        Assert.Equal(1, PlayerPrefs.GetInt(play.mission.keyTriedAlmostOne));
    }

    [Fact]
    public void GameOverSavesOnlyTheTryAndShowsTheEndOnce()
    {
        PlayBox play = PlayBox.GetMission(1, 2);
        LevelScene level = LevelScene.Boot(play, typeof(Level_BaseMission));
        level.StartMission();
        level.Run(1f);

        // Game over saves the try but not success, and shows the End view.
        level.Level.GameOver("out of fuel");
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("End", level.View.name);
        Assert.Equal(1, PlayerPrefs.GetInt(play.mission.keyTriedAlmostOne));
        Assert.Equal(0, PlayerPrefs.GetInt(play.mission.keySuccess));

        // Once the game is over, a second GameOver is ignored: the view stays where it was put and
        // the first message is kept.
        MenuMaster.instance.LoadViewImmediate("InGame");
        level.Level.GameOver("again");
        Assert.Equal("InGame", level.View.name);
        Assert.Equal("out of fuel", level.Level.EndMessage);
    }

    [Fact]
    public void ACrashStopsTheEndCountdownUntilSkipEndsTheFlight()
    {
        PlayBox play = PlayBox.GetMission(0, 1);
        LevelScene level = LevelScene.Boot(play, typeof(Level_BaseMission));
        level.StartMission();
        // Marks the aircraft exploded and gives it a collision text, without flying it into
        // anything.
        level.Aircraft.Stato = eAereoState.ESPLOSO;
        level.Aircraft.CollisionDescription = "hit the tower";

        // Five seconds after the crash the game is still PLAYING, because the end waits for Skip.
        level.Run(5f);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        ((MenuViewInGame)level.View).Skip();
        // Skip itself does not end the game. The next 0.1 s of frames does, and the end message
        // closes with the collision text.
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        level.Run(0.1f);

        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.EndsWith("hit the tower", level.Level.EndMessage);
        Assert.Equal(1, PlayerPrefs.GetInt(play.mission.keyTriedAlmostOne));
        Assert.Equal(0, PlayerPrefs.GetInt(play.mission.keySuccess));
    }

    [Fact]
    public void CatalogueApproachesStartOnTheGlidePathPlusTheirAltitudeAboveTheRunway()
    {
        // One play of each kind, each paired with its scenario, which gives the approach distance,
        // altitude and angles.
        PlayBox mission = PlayBox.GetMission(0, 0), challenge = PlayBox.GetChallenger(0, 0), fastLand = PlayBox.GetFastLand(1);
        foreach (var (play, at) in new[] { (mission, mission.mission.scenario), (challenge, challenge.challenge.scenario), (fastLand, fastLand.fastland.scenario) })
        {
            LevelScene level = LevelScene.Boot(play);
            Transform runway = level.Level.MissionReferencePoint; // on the threshold, level, looking out along the approach
            // The expected start lies out from the threshold along the runway's forward axis
            // turned by positionAngle, distance·cos(slope) along and distance·sin(slope) +
            // altitude up. For example, a 3-degree slope and a distance of 2000 put it about 1997
            // along and 105 up, plus the altitude.
            float slope = RW_ReferencePoint.GlidePath * Mathf.Deg2Rad;
            Vector3 expected = runway.position + Quaternion.AngleAxis(at.positionAngle, Vector3.up) * runway.forward * (at.distance * Mathf.Cos(slope))
                + Vector3.up * (at.distance * Mathf.Sin(slope) + at.altitude);
            Vector3 start = level.Aircraft.transform.position;
            Assert.True((start - expected).magnitude < 5f, play.PlayID + " " + start + " " + expected); // a frame's flight at most
            // The heading is the runway's turned by 180 degrees, so the aircraft faces back toward
            // the runway, plus the scenario's directionAngle.
            Assert.Equal(0f, Mathf.DeltaAngle(level.Aircraft.transform.eulerAngles.y, runway.eulerAngles.y + 180f + at.directionAngle), 1);
            Assert.True(start.y > runway.position.y + 100f, play.PlayID + " not above the runway");
        }
    }

    [Fact]
    public void LevelsLoadedOneAfterAnotherLeaveTheEnginesObjectCountAsTheSecondLoadLeftIt()
    {
        int objects = 0, behaviours = 0;
        // Ten boots, alternating missions 0 and 1.
        for (int i = 0; i < 10; i++)
        {
            LevelScene.Boot(PlayBox.GetMission(0, i % 2));
            // The baseline is taken after the second boot, when each mission has loaded once;
            // anything a later load left behind would raise the final count.
            if (i == 1)
            {
                objects = FrameLoop.s_Objects.Count;
                behaviours = FrameLoop.s_Behaviours.Count;
            }
        }
        Assert.Equal(objects, FrameLoop.s_Objects.Count);
        Assert.Equal(behaviours, FrameLoop.s_Behaviours.Count);
    }

    [Fact]
    public void TripsBetweenAChallengeAndTheMenuLeaveTheEnginesObjectCountAsTheSecondTripLeftIt()
    {
        int objects = 0;
        for (int i = 0; i < 10; i++)
        {
            // Each round trip boots a challenge, starts it, pauses and goes Home, then waits up to
            // 600 frames for the menu with a view shown.
            LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(1, 3));
            level.StartMission();
            ((MenuViewInGame)level.View).Pause();
            ((MenuViewPause)level.View).Home();
            Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == "menu" && MenuMaster.instance.ActiveMenuView != null, 600));
            if (i == 1)
                objects = FrameLoop.s_Objects.Count;
        }
        Assert.Equal(objects, FrameLoop.s_Objects.Count);
    }
}
