/*
 * Exercises the challenge catalogue held by ChallengerBase: its size and lookup by section and
 * index, unit formatting and scoring, which of two results is better, and stars against the gold,
 * silver and bronze targets. Records are saved through PlayerPrefs, so tests that save a value
 * then call ResetAll and fetch the challenger again to see what was stored. The last two tests
 * build a ChallengerResultManager scene object, feed it a challenger, run frames, and read back
 * its labels and medal check colours.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The challenge catalogue and medal maths; the challenge results screen.</summary>
public class ChallengeTests : GameTest
{
    public ChallengeTests()
    {
        // xUnit builds a new instance for every test, so every test starts from an initialised
        // Master.
        Master.ensureInit();
    }

    [Fact]
    public void ChallengeCatalogueFormatsAndMedals()
    {
        var all = ChallengerBase.getAllChallengers();
        // 216 challenges with distinct IDs, all reachable through sections 0 to 8. A duplicate ID
        // or a challenge outside those sections would break one of these three counts.
        Assert.Equal(216, all.Count);
        Assert.Equal(216, all.Select(c => c.challengerID).Distinct().Count());
        Assert.Equal(216, Enumerable.Range(0, 9).Sum(s => ChallengerBase.getChallengers(s).Count));
        ChallengerBase hit = ChallengerBase.getChallenger(0, 1);
        Assert.Equal(ChallengerBase.ChallengerType.HitPoint, hit.challengerType);
        Assert.Equal("TNCM", hit.airport.Ident);

        // Worked conversions: 75.5 s is 1 min 15.5 s; 308.666 m/s ÷ 0.514444 ≈ 600 kn; 18520 m ÷
        // 1852 = 10 nm; 30.48 m ÷ 0.3048 = 100 ft; 3.048 m/s = 10 ft/s. Points get a thousands
        // separator.
        Assert.Equal("01:15.500", ChallengerBase.formatValue(75.5f, ChallengerBase.ChallengerType.FastLand));
        Assert.Equal("600.00 kn", ChallengerBase.formatValue(308.666f, ChallengerBase.ChallengerType.FastSpeed));
        Assert.Equal("10.00 nm", ChallengerBase.formatValue(18520f, ChallengerBase.ChallengerType.Planing));
        Assert.Equal("100.00 ft", ChallengerBase.formatValue(30.48f, ChallengerBase.ChallengerType.HitPoint));
        Assert.Equal("10.00 ft/s", ChallengerBase.formatValue(3.048f, ChallengerBase.ChallengerType.SoftLand));
        Assert.Equal("1,514 pt", ChallengerBase.formatValue(1514f, ChallengerBase.ChallengerType.FlyPath));
        // The scored value keeps no fraction: 75.9 gives 7500, not 7590.
        Assert.Equal(7500, ChallengerBase.scoredValue(75.9f, ChallengerBase.ChallengerType.Slalom));

        // 50 m from the target: silver (200 ft) but not gold (100 ft), so 2 stars, saved for good.
        hit.SaveLastValue(50f);
        // The value is in PlayerPrefs at once, under the key RecordKey builds for this challenger.
        Assert.Equal(50f, PlayerPrefs.GetFloat(RecordKey(hit)));
        // ResetAll rebuilds the challengers, so the old reference is stale; fetching again shows
        // the record read back from PlayerPrefs.
        ChallengerBase.ResetAll();
        hit = ChallengerBase.getChallenger(0, 1);
        Assert.Equal(50f, hit.targets.userRecord);
        Assert.Equal(2, hit.starsAcquired);
        Assert.Equal(2, ChallengerBase.getSumOfStarsOf(ChallengerBase.getChallengers(0)));
        // 50 m shows as 50 ÷ 0.3048 = 164.04 ft.
        Assert.Equal("164.04 ft", ChallengerBase.getBestOf(ChallengerBase.ChallengerType.HitPoint));
    }

    [Fact]
    public void WhichResultIsBetterFollowsTheTypeAndTheNeverTriedMark()
    {
        ChallengerBase time = ChallengerBase.getChallenger(0, 0);   // FastLand: lower is better
        ChallengerBase height = ChallengerBase.getChallenger(1, 0); // HighPoint: higher is better
        // compareValue is positive when the first value is better. 80 s beats 90 s for a time, but
        // 80 m loses to 90 m for a height.
        Assert.True(time.compareValue(80f, 90f) > 0);
        Assert.True(height.compareValue(80f, 90f) < 0);
        // -1 marks a challenge never tried. Two untried values do not compare equal, and any real
        // result beats an untried one.
        Assert.True(time.compareValue(-1f, -1f) < 0);
        Assert.True(time.compareValue(500f, -1f) > 0);
        Assert.Equal(0, height.compareValue(90f, 90f));

        // A result right on a target earns no medal.
        time.targets.userRecord = time.targets.gold;
        // Gold needs a value strictly better than its target, so a result equal to it falls back
        // to silver.
        Assert.Equal(2, time.starsAcquired);
        // The never-tried mark -1 formats as dashes in the type's unit and scores 0.
        Assert.Equal("--.-- ft", ChallengerBase.formatValue(-1f, ChallengerBase.ChallengerType.CloseCall));
        Assert.Equal("------ pt", ChallengerBase.formatValue(-1f, ChallengerBase.ChallengerType.LandingCompetition));
        Assert.Equal(0, ChallengerBase.scoredValue(-1f, ChallengerBase.ChallengerType.LowFly));
    }

    [Fact]
    public void LastPlayAndRecordEarnTheirOwnStars()
    {
        ChallengerBase height = ChallengerBase.getChallenger(1, 0); // targets 9144 / 8534.4 / 7620 m
        height.SaveLastValue(9000f);
        height.targets.lastPlay = 7700f;
        // 9000 m is under gold 9144 but over silver 8534.4, so the record earns 2 stars. The last
        // play of 7700 m clears only bronze 7620, so it earns 1.
        Assert.Equal(2, height.starsAcquired);
        Assert.Equal(1, height.startsAcquiredForLastPlay);

        height.targets.userRecord = 9500f;
        // InvalidLastPlay drops the record set only in memory: the 9500 goes back to the 9000 last
        // saved.
        height.InvalidLastPlay();
        Assert.Equal(9000f, height.targets.userRecord);

        ChallengerBase.getChallenger(1, 12).SaveLastValue(7000f); // another HighPoint
        // The best HighPoint across challengers is the higher record, 9000 ÷ 0.3048 = 29,527.56
        // ft; a type with no record shows dashes.
        Assert.Equal("29,527.56 ft", ChallengerBase.getBestOf(ChallengerBase.ChallengerType.HighPoint));
        Assert.Equal("--.-- ft", ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Wheeling));
        Assert.Equal(0, ChallengerBase.getSumOfStarsOf(null));
        Assert.Empty(ChallengerBase.getChallengers(9));
        // Section 9 lies past the last section; getChallenger throws on it rather than returning
        // null.
        Assert.Throws<InvalidOperationException>(() => ChallengerBase.getChallenger(9, 0));
    }

    ChallengerResultManager ResultScreen()
    {
        // Each call creates a fresh ChallengerResult scene object holding the manager.
        return FrameLoop.CreateSceneObject("ChallengerResult", typeof(ChallengerResultManager)).GetComponent<ChallengerResultManager>();
    }

    static string Text(UILabelWriter writer)
    {
        return writer.GetComponent<UILabel>().text;
    }

    [Fact]
    public void ResultsScreenShowsTheRecordTheTargetsAndTheMedals()
    {
        ChallengerBase soft = ChallengerBase.getChallenger(0, 3); // SoftLand: 10 / 15 / 22.5 ft/s
        // 5 m/s is saved first and 4 m/s after the reset. The screen therefore has a previous
        // record of 16.40 ft/s and a current one of 13.12 ft/s.
        soft.SaveLastValue(5f);
        ChallengerBase.ResetAll();
        soft = ChallengerBase.getChallenger(0, 3);
        soft.SaveLastValue(4f);
        ChallengerResultManager screen = ResultScreen();

        screen.initFromChallenger(soft, true);
        FrameLoop.RunFrames(2);
        // Two frames in, the count is still above bronze (22.5 ft/s), so no medal is lit. The
        // following two seconds let it settle.
        Assert.Equal(Color.gray, screen.BronzeCheck.color); // the count starts above bronze
        FrameLoop.RunSeconds(2f);

        Assert.Equal("10.00 ft/s", Text(screen.goldLabel));
        Assert.Equal("15.00 ft/s", Text(screen.silverLabel));
        Assert.Equal("22.50 ft/s", Text(screen.bronzeLabel));
        Assert.Equal("13.12 ft/s", Text(screen.currentRecordLabel));
        Assert.True(screen.lastRecordLabel.gameObject.activeSelf);
        Assert.Equal("16.40 ft/s", Text(screen.lastRecordLabel));
        Assert.Equal("challenge_retry", Text(screen.message));
        // 13.12 ft/s beats silver 15 and bronze 22.5 but not gold 10, hence the retry message.
        Assert.Equal(Color.green, screen.BronzeCheck.color);
        Assert.Equal(Color.green, screen.silverCheck.color);
        Assert.Equal(Color.gray, screen.goldCheck.color);
    }

    [Fact]
    public void ResultsScreenWithoutARecordOrWithGold()
    {
        ChallengerBase soft = ChallengerBase.getChallenger(0, 3);
        ChallengerResultManager screen = ResultScreen();
        screen.initFromChallenger(soft, true);
        FrameLoop.RunSeconds(1f);
        // With no record the value shows dashes, with no message, no previous record and no medal.
        Assert.Equal("--.-- ft/s", Text(screen.currentRecordLabel));
        Assert.Equal("", Text(screen.message));
        Assert.False(screen.lastRecordLabel.gameObject.activeSelf);
        Assert.Equal(Color.gray, screen.BronzeCheck.color);

        soft.SaveLastValue(1f);
        // 1 m/s = 3.28 ft/s beats gold. With false, the labels are asserted at once, without
        // running frames.
        screen.initFromChallenger(soft, false);
        Assert.Equal("3.28 ft/s", Text(screen.currentRecordLabel));
        Assert.Equal("challenge_perfect", Text(screen.message));
        Assert.Equal(Color.green, screen.goldCheck.color);
    }
}
