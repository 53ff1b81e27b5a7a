using UnityEngine;
using Xunit;

/// <summary>
/// Job 2: take a challenge as the menus start it (PlayBox.GetChallenger), flown by
/// Level_StandardChallenger with the controller of its type.
/// </summary>
public class ChallengeFlightTests : LevelTest
{
    const string HighPointKey = "grp.extremelandings.challenge_0122";

    public ChallengeFlightTests()
    {
        Master.ensureInit();
    }

    static LevelScene FlyUntilTheEnd(PlayBox play, float seconds)
    {
        LevelScene level = LevelScene.Boot(play);
        Assert.IsType<Level_StandardChallenger>(level.Level);
        level.StartMission();
        Assert.True(level.RunUntil(() => Master.GameState != eGameState.PLAYING, seconds));
        return level;
    }

    [Fact]
    public void AHeightChallengeEndsAtItsTimeLimitInWinAndSavesTheResult()
    {
        // High point, engines off 9000 m over the airport: the greatest height within 40 s.
        PlayBox play = PlayBox.GetChallenger(1, 22);
        ChallengerBase challenge = play.challenge;
        LevelScene level = FlyUntilTheEnd(play, 50f);

        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.InRange(level.Level.LevelTime, 42.9f, 43.1f); // the limit, then the end countdown
        float result = challenge.targets.lastPlay;
        Assert.InRange(result, 8800f, 9448.8f);
        Assert.Equal(result, PlayerPrefs.GetFloat(HighPointKey));
        Assert.Equal(result, challenge.targets.userRecord);
        Assert.Equal(-1f, challenge.targets.lastRecord);
        Assert.Equal(challenge.starsAcquired, challenge.startsAcquiredForLastPlay);
        GUI_Challenger gui = Manager.instance.guiChallenger;
        Assert.Equal(challenge.formatValue(result), gui.currentValue.text);
        Assert.Equal("31,000.00 ft", gui.targetValue.text);
        Assert.Equal("00:00", gui.timeLabel.text);
    }

    [Fact]
    public void AResultWorseThanTheRecordIsTheLastPlayOnly()
    {
        PlayerPrefs.SetFloat(HighPointKey, 9400f);
        PlayBox play = PlayBox.GetChallenger(1, 22);
        FlyUntilTheEnd(play, 50f);

        ChallengerBase challenge = play.challenge;
        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.True(challenge.targets.lastPlay < 9400f);
        Assert.Equal(9400f, PlayerPrefs.GetFloat(HighPointKey));
        Assert.Equal(9400f, challenge.targets.lastRecord);
        Assert.Equal(2, challenge.starsAcquired);
    }

    [Fact]
    public void ALandingChallengeOutOfTimeEndsInTheGameOverSummary()
    {
        // Wheeling: land and roll on the main wheels, within 120 s; nobody lands here.
        PlayBox play = PlayBox.GetChallenger(7, 19);
        LevelScene level = FlyUntilTheEnd(play, 125f);

        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("End", level.View.name);
        Assert.Equal("mission_fail_time", level.Level.EndMessage);
        Assert.Equal(-1f, play.challenge.targets.userRecord);
        Assert.False(PlayerPrefs.HasKey("grp.extremelandings.challenge_0719"));
    }
}
