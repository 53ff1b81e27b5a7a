/*
 * Boots challenges the way the menus pick them, through PlayBox.GetChallenger, and steps each one
 * with LevelScene until Master.GameState leaves PLAYING. Each test then checks that several places
 * agree: the game state, the ChallengerBase targets (lastPlay, userRecord, lastRecord), the stars,
 * the value saved in PlayerPrefs under RecordKey, and the in-game GUI. The record test writes a
 * PlayerPrefs value and clears ChallengerBase's static challengerCache before it calls
 * GetChallenger. Master.ensureInit runs in the constructor, so it runs before every test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Take a challenge as the menus start it (PlayBox.GetChallenger), flown by
/// Level_StandardChallenger with the controller of its type.
/// </summary>
public class ChallengeFlightTests : LevelTest
{
    /// <summary>
    /// The PlayerPrefs key for challenge (1, 22), which the two height tests fly.
    /// </summary>
    static string HighPointKey { get { return RecordKey(ChallengerBase.getChallenger(1, 22)); } }

    public ChallengeFlightTests()
    {
        Master.ensureInit();
    }

    /// <summary>
    /// Boots the challenge, checks that Level_StandardChallenger runs it, and starts it. The
    /// assertion fails unless RunUntil reports that the state left PLAYING within the given
    /// seconds.
    /// </summary>
    static LevelScene FlyUntilTheEnd(PlayBox play, float seconds)
    {
        LevelScene level = LevelScene.Boot(play);
        Assert.IsType<Level_StandardChallenger>(level.Level);
        level.StartMission();
        Assert.True(level.RunUntil(() => Master.GameState != eGameState.PLAYING, seconds));
        return level;
    }

    /// <summary>
    /// Each row gives a GetChallenger scenario and index, and the name of a world object that the
    /// challenge must have spawned once it is booted.
    /// </summary>
    [Theory]
    [InlineData(0, 1, "TargetCylinder(Clone)")]   // HitPoint
    [InlineData(1, 3, "FlyPath0(Clone)")]         // FlyPath
    [InlineData(6, 0, "StopHere0(Clone)")]        // StopHere
    public void AChallengeWithWorldObjectsLoadsThemAndStarts(int scenario, int index, string worldObject)
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetChallenger(scenario, index));
        Assert.True(level.Level.Started);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        Assert.NotNull(GameObject.Find(worldObject));
        Assert.False(((MenuViewInGame)level.View).SkipButton.activeSelf); // shown once the steps are done
    }

    [Fact]
    public void AHeightChallengeEndsAtItsTimeLimitInWinAndSavesTheResult()
    {
        // High point, engines off 9000 m over the airport: the greatest height within 40 s.
        PlayBox play = PlayBox.GetChallenger(1, 22);
        ChallengerBase challenge = play.challenge;
        LevelScene level = FlyUntilTheEnd(play, 50f);

        Assert.Equal(eGameState.WIN, Master.GameState);
        // With the 40 s limit, this range leaves about 3 s for the end countdown (43 - 40).
        Assert.InRange(level.Level.LevelTime, 42.9f, 43.1f); // the limit, then the end countdown
        float result = challenge.targets.lastPlay;
        // The lower bound sits under the 9000 m start. The upper bound is the 31,000 ft target
        // checked below (31000 × 0.3048 = 9448.8 m).
        Assert.InRange(result, 8800f, 9448.8f);
        Assert.Equal(result, PlayerPrefs.GetFloat(HighPointKey));
        Assert.Equal(result, challenge.targets.userRecord);
        // -1 means no earlier record. The last test also shows userRecord at -1 when no key was
        // saved.
        Assert.Equal(-1f, challenge.targets.lastRecord);
        Assert.Equal(challenge.starsAcquired, challenge.startsAcquiredForLastPlay);
        GUI_Challenger gui = Manager.instance.guiChallenger;
        Assert.Equal(challenge.formatValue(result), gui.currentValue.text);
        Assert.Equal("31,000.00 ft", gui.targetValue.text);
        Assert.Equal("00:00", gui.timeLabel.text);
    }

    [Fact]
    public void ALandingChallengeEndsStandingStillInWinAndSavesItsTime()
    {
        // Fast land at LICJ: the time from 8 km out to standing still, flown on the autopilot and
        // stopped on the wheel brakes at idle.
        PlayBox play = PlayBox.GetChallenger(0, 0);
        ChallengerBase challenge = play.challenge;
        LevelScene level = LevelScene.Boot(play);
        Assert.IsType<Level_StandardChallenger>(level.Level);
        level.StartMission();
        Aircraft a = level.Aircraft;
        InputManager im = InputManager.ActiveInputManager;
        Assert.True(level.LandStraightIn());
        Assert.Equal("LICJ", a.AtterratoIn);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        im.Potenza = 0f;
        // Two waits: up to 60 s for the aircraft to reach ATTERRATOBASE, then up to 10 s for the
        // game state to change. The win comes after standing still, not at touchdown.
        Assert.True(level.RunUntil(() => a.Stato == eAereoState.ATTERRATOBASE, 60f));
        Assert.True(level.RunUntil(() => Master.GameState != eGameState.PLAYING, 10f));

        Assert.Equal(eGameState.WIN, Master.GameState);
        float result = challenge.targets.lastPlay;
        Assert.InRange(result, 100f, 120f); // bronze
        Assert.Equal(result, PlayerPrefs.GetFloat(RecordKey(challenge)));
        Assert.Equal(result, challenge.targets.userRecord);
        // One star matches the 100–120 s bronze range above.
        Assert.Equal(1, challenge.starsAcquired);
        Assert.Equal(1, challenge.startsAcquiredForLastPlay);
    }

    [Fact]
    public void AResultWorseThanTheRecordIsTheLastPlayOnly()
    {
        // 9400 lies between the 9000 m start and the 9448.8 m bound, and the play below must stay
        // under it. The cache is cleared so that GetChallenger runs after the record is written.
        PlayerPrefs.SetFloat(HighPointKey, 9400f);
        SetStatic(typeof(ChallengerBase), "challengerCache", null);
        PlayBox play = PlayBox.GetChallenger(1, 22);
        FlyUntilTheEnd(play, 50f);

        ChallengerBase challenge = play.challenge;
        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.True(challenge.targets.lastPlay < 9400f);
        // A worse play changes only lastPlay. The saved value stays 9400 and lastRecord reports
        // it.
        Assert.Equal(9400f, PlayerPrefs.GetFloat(HighPointKey));
        Assert.Equal(9400f, challenge.targets.lastRecord);
        Assert.Equal(2, challenge.starsAcquired);
    }

    [Fact]
    public void ALandingChallengeOutOfTimeEndsInTheGameOverSummary()
    {
        // Wheeling: land and roll on the main wheels, within 120 s; nobody lands here: the aircraft
        // is held where it starts.
        PlayBox play = PlayBox.GetChallenger(7, 19);
        LevelScene level = LevelScene.Boot(play);
        level.StartMission();
        // A kinematic body holds the aircraft in place so it never lands. The 125 s wait runs past
        // the 120 s limit.
        level.Aircraft.RigidBody.isKinematic = true;
        Assert.True(level.RunUntil(() => Master.GameState != eGameState.PLAYING, 125f));

        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("End", level.View.name);
        Assert.Equal("mission_fail_time", level.Level.EndMessage);
        // A failed play leaves userRecord at -1 and writes no PlayerPrefs key.
        Assert.Equal(-1f, play.challenge.targets.userRecord);
        Assert.False(PlayerPrefs.HasKey(RecordKey(play.challenge)));
    }
}
