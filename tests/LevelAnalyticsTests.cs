/*
 * Counts the analytics calls one mission makes, read from the static lists kept by the Answers and
 * GameAnalytics classes. Those lists are cleared first, since they keep entries from earlier
 * tests.
 */
using System.Linq;
using Fabric.Answers;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>A played level's start and end reach the analytics stand-ins.</summary>
public class LevelAnalyticsTests : LevelTest
{
    [Fact]
    public void AMissionLogsItsStartAndItsWinOnceUnderItsPlayType()
    {
        Answers.LevelStarts.Clear();
        Answers.LevelEnds.Clear();
        GameAnalytics.DesignEvents.Clear();

        PlayBox play = PlayBox.GetMission(0, 0);
        LevelScene level = LevelScene.Boot(play, typeof(Level_BaseMission));
        Assert.Equal(new[] { "CAREER" }, Answers.LevelStarts);
        Assert.Empty(Answers.LevelEnds);

        Assert.True(level.RunUntil(() => Master.GameState == eGameState.WIN, 5f));
        ((MenuViewInGame)level.View).Skip();
        Assert.Equal("Win", level.View.name);
        // Showing Win a second time must not report a second level end.
        MenuMaster.instance.LoadViewImmediate("InGame");
        MenuMaster.instance.LoadViewImmediate("Win");

        Assert.Equal(new[] { "CAREER" }, Answers.LevelStarts);
        Assert.Equal(new[] { "CAREER" }, Answers.LevelEnds);
        // Only the career events are compared, in order: the start, the total results, and the win
        // tagged with the play id.
        Assert.Equal(new[] { "CAREER:Start:" + play.PlayID, "CAREER:Results:TotalResults",
            "CAREER:Results:MissionWin:" + play.PlayID + "_Win:1_Win" },
            GameAnalytics.DesignEvents.Where(e => e.StartsWith("CAREER:")));
    }
}
