/*
 * Plays fast landings through LevelScene and checks the score, the roll with failed reversers or
 * brakes, and the result and game-over screens. BootStraightIn rewrites fast land 0 before the
 * level boots, choosing the model, the airport and the straight-in scenario, so each test starts
 * on final. RunUntil steps frames until a condition holds or the time runs out, and returns
 * whether the condition held; several asserts depend on that return value. Scores are read back
 * from the PlayerPrefs keys LandScore1, LandScore2 and StatBestScore, which some tests fill
 * beforehand so the record and list logic has history to compare against.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A fast landing won or failed, and the game-over screen.</summary>
public class FastLandTests : LevelTest
{
    /// <summary>A level-0 fast landing made the straight-in approach from 8 km (to LICJ in the R340), calm.</summary>
    static LevelScene BootStraightIn(string model = "R340", string airport = "LICJ")
    {
        PlayBox play = PlayBox.GetFastLand(0);
        // Before the override, the package's aircraft and the selected one must already match;
        // both are then overwritten together, so they still match when the level boots.
        Assert.Equal(play.fastland.aircraft, Master.Aircraft);
        Master.Aircraft = play.fastland.aircraft = model;
        play.fastland.airport = RW_Main.getAirport(airport);
        // The scenario names the same airport code as fastland.airport, so the two are changed
        // together.
        play.fastland.scenario = new ChallengerScenario(airport, false, new ChallengerRelativePosition(true, 0, 8000, 0, 0));
        play.fastland.weatherCondition = RW_Weather.GetFromSettings();
        LevelScene level = LevelScene.Boot(play);
        // The mission is started here, so the level comes back already flying.
        level.StartMission();
        return level;
    }

    [Fact]
    public void LandingAndStoppingWinsAndSavesTheScoreTheResultShows()
    {
        // A best score of 15 is stored first so the win has a lower best to replace.
        PlayerPrefs.SetInt("StatBestScore", 15);
        LevelScene level = BootStraightIn();
        Aircraft a = level.Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        Assert.True(level.LandStraightIn());
        Assert.Equal("LICJ", a.AtterratoIn);
        im.Potenza = 1f;
        im.Inversori = 1f;
        // Full power with the reversers at 1 gives reverse thrust on the ground; the throttle goes
        // to idle only once the aircraft is at the base, before waiting for the win.
        Assert.True(level.RunUntil(() => a.Stato == eAereoState.ATTERRATOBASE, 60f));
        im.Potenza = 0f;
        Assert.True(level.RunUntil(() => Master.GameState == eGameState.WIN, 10f));

        FastLand fastLand = Master.currentPlayBox.fastland;
        Assert.InRange(level.Level.LevelTime, 90f, 130f);
        Assert.Equal(10, fastLand.levelPoint);
        // The time bonus is ten points per minute under 300 s, truncated: a level time of 110 s
        // gives (300 − 110) / 60 × 10 = 31.67, which is cast to 31.
        Assert.Equal((int)((300f - level.Level.LevelTime) / 60f * 10f), fastLand.timeBonus);
        // Because the level time is at most 130 s, the total is at least 10 + 28 = 38, which is
        // above the stored 15, so it becomes the new best as well as the first landing score.
        Assert.Equal(fastLand.totalPoint, PlayerPrefs.GetInt("LandScore1"));
        Assert.Equal(fastLand.totalPoint, PlayerPrefs.GetInt("StatBestScore"));

        // The result box of the Win view.
        FastLandResultManager result = FrameLoop.CreateSceneObject("FastLandResult", typeof(FastLandResultManager)).GetComponent<FastLandResultManager>();
        // The result box is built on its own and filled for a success, so it reads the scores that
        // were just saved.
        result.InitForSuccessLanding();
        Assert.Equal(fastLand.totalPoint + " pt", result.totalPointLabel.text);
        // The newest landing is listed first, numbered 01, in a bracketed colour tag, with its
        // score in bold.
        Assert.Equal("[7CFC00]01: [b]" + fastLand.totalPoint + "[/b] pts\n", result.lastLandsLabel1.text);
        Assert.True(result.newRecord.activeSelf);
    }

    /// <summary>
    /// With spoilers out and full reverse, the roll stays on the runway to a stop, in the
    /// R340 and in the R138, whose drag by flap band comes from an array, at KSEA.
    /// </summary>
    [Theory]
    [InlineData("R340")]
    [InlineData("R138")]
    public void ALandingRollStaysOnTheRunwayToAStop(string model)
    {
        LevelScene level = BootStraightIn(model, "KSEA");
        Aircraft a = level.Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        Assert.True(level.LandStraightIn());
        im.Airbrake = 1f;
        im.Potenza = 1f;
        im.Inversori = 1f;
        // The run stops either at a standstill or on getting airborne again, so a bounce back into
        // flight fails the next assert instead of running the full minute.
        level.RunUntil(() => a.Stato == eAereoState.ATTERRATOBASE || a.Stato == eAereoState.INVOLO, 60f);
        Assert.Equal(eAereoState.ATTERRATOBASE, a.Stato);
        WheelHit hit;
        // The back wheel's ground contact must be the collider named runway, which shows the roll
        // never left the pavement.
        Assert.True(a.goWheelBack.GetComponent<WheelCollider>().GetGroundHit(out hit));
        Assert.Equal("runway", hit.collider.name);
    }

    /// <summary>
    /// With the reversers failed, the wheel brakes stop a fast landing on LFMN's runway
    /// (2960 m); with the brakes failed too, as mission 0602 fails them, the roll does not slow on them.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithTheReversersFailedTheWheelBrakesStopTheRollUnlessTheyFailToo(bool brakesFailed)
    {
        LevelScene level = BootStraightIn("R340", "LFMN");
        Aircraft a = level.Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        Assert.True(level.LandStraightIn());
        // The reverse input is still set to 1 below, so the damage flag, not the input, decides
        // the result.
        a.damageManager.inversor.isCurrentyDamaged = true;
        if (brakesFailed)
        {
            a.damageManager.brake.isCurrentyDamaged = true;
            // Failing the brakes takes both the damage flag and a power factor cut to almost
            // nothing.
            a.FattorePotenzaFreni = 0.000001f;
        }
        im.Potenza = 0f;
        im.Inversori = 1f;
        // With working brakes the aircraft stops within 30 s; with failed brakes RunUntil times
        // out and returns false, so this single assert covers both cases.
        Assert.Equal(!brakesFailed, level.RunUntil(() => a.Stato == eAereoState.ATTERRATOBASE, 30f));
        WheelHit hit;
        Assert.True(a.goWheelBack.GetComponent<WheelCollider>().GetGroundHit(out hit));
        Assert.Equal("runway", hit.collider.name);
        // Still above 20 m/s after 30 s while the wheels stay on the runway shows that the brakes
        // did nothing.
        if (brakesFailed)
            Assert.True(a.Velocita > 20f);
    }

    [Fact]
    public void ACrashFailsTheLandingWithNoPoints()
    {
        LevelScene level = BootStraightIn();
        // The crash is set up by writing the state and the description directly rather than by
        // flying into anything.
        level.Aircraft.Stato = eAereoState.ESPLOSO;
        level.Aircraft.CollisionDescription = "hit the sea";
        ((MenuViewInGame)level.View).Skip();
        // A tenth of a second after Skip is enough for the game-over state to be set.
        level.Run(0.1f);

        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        MenuViewEnd end = (MenuViewEnd)level.View;
        // The end message is the failure key, a blank line, and then the collision description.
        Assert.Equal("fastland_fail_collision\n\nhit the sea", level.Level.EndMessage);
        Assert.True(end.fastLandResultManager.gameObject.activeSelf);
        Assert.Equal("0 pt", end.fastLandResultManager.totalPointLabel.text);
        // The default of -1 proves that a zero was actually written, not that the key was missing.
        Assert.Equal(0, PlayerPrefs.GetInt("LandScore1", -1));
    }

    [Fact]
    public void TheGameOverScreenShowsTheFailedLandingAndRetriesOrGoesHome()
    {
        // One earlier landing of 180 and a best of 500 give the list and the record check some
        // history.
        PlayerPrefs.SetInt("LandScore1", 180);
        PlayerPrefs.SetInt("StatBestScore", 500);
        LevelScene level = LevelScene.Boot(PlayBox.GetFastLand(2));
        level.StartMission();
        // GameOver with a reason ends the level at once, without any crash.
        level.Level.GameOver("fuel");

        MenuViewEnd end = (MenuViewEnd)level.View;
        FastLandResultManager result = end.fastLandResultManager;
        Assert.Equal("fastland_result_fail_title", end.resultTitle.text);
        Assert.Equal(Master.currentPlayBox.fastland.airport.Name, end.title.text);
        Assert.True(result.gameObject.activeSelf);
        Assert.False(end.MissionChallengResultBox.activeSelf);
        // The failed landing is saved as zero in the second slot, because the first slot already
        // holds the stored 180.
        Assert.Equal(0, PlayerPrefs.GetInt("LandScore2", -1));
        Assert.Equal("0 pt", result.totalPointLabel.text);
        // The new zero comes first in the highlight tag and the older 180 follows in a second
        // colour tag.
        Assert.Equal("[7CFC00]02: [b]0[/b] pts\n[FFFFFF]01: [b]180[/b] pts\n", result.lastLandsLabel1.text);
        Assert.Equal("500 pt", result.bestScoreLabel.text);
        // There is no record, because 0 is below the 500 best.
        Assert.False(result.newRecord.activeSelf);

        // The failed level is kept so the test can show that Restart builds a new Level instead of
        // reusing this one.
        Level failed = level.Level;
        end.Restart();
        // One frame lets the scene load that Restart asked for take place.
        FrameLoop.Step();
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.NotSame(failed, Level.ActiveLevel);
    }

    [Fact]
    public void AFailedMissionShowsTheMessageTheLevelStoredAndHomeLeavesForTheMenu()
    {
        // A mission rather than a fast land is booted here, with the Level_BaseMission level type.
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 1), typeof(Level_BaseMission));
        level.StartMission();
        level.Level.GameOver("out of fuel");

        MenuViewEnd end = (MenuViewEnd)level.View;
        level.Run(1f);
        Assert.Equal("mission_result_fail", end.resultTitle.text);
        Assert.False(end.fastLandResultManager.gameObject.activeSelf);
        // The debriefing label shows the reason exactly as it was passed to GameOver.
        Assert.Equal("out of fuel", end.debrifing.GetComponent<UILabel>().text);

        end.Home();
        // Like Restart, Home needs a frame before the menu scene is loaded.
        FrameLoop.Step();
        Assert.Equal("menu", Application.loadedLevelName);
    }
}
