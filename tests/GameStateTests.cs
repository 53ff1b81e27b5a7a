/*
 * Checks game-wide state held on Master and QualitySet. Each setter both changes the value and
 * writes it to PlayerPrefs, and the pause flag raises its event only when the value really
 * changes. The quality check works out the expected preset from the processor count, so it holds
 * on any machine.
 */
using System;
using UnityEngine;
using Xunit;

public class GameStateTests : GameTest
{
    [Fact]
    public void PilotNameRules()
    {
        // Two assignments in a row show that the saved name is always the latest one, not the
        // first.
        Master.Username = "Grace";
        Master.Username = "Ada";
        Assert.Equal("Ada", PlayerPrefs.GetString("PilotName"));
        // An empty name is replaced by the default, both in the property and in what is saved.
        Master.Username = "";
        Assert.Equal("PILOT1", Master.Username);
        Assert.Equal("PILOT1", PlayerPrefs.GetString("PilotName"));
    }

    [Fact]
    public void PausedAndCameraViewChangesAreAnnouncedAndSaved()
    {
        int events = 0;
        EventHandler handler = (s, e) => events++;
        Master.PausedChanged += handler;
        try
        {
            // Paused starts false, so this assignment and the repeated true raise nothing; only
            // the two real changes are counted.
            Master.Paused = false;
            Master.Paused = true;
            Master.Paused = true;
            Master.Paused = false;
        }
        finally
        {
            Master.PausedChanged -= handler;
        }
        Assert.Equal(2, events);

        Master.CameraView = 0;
        Master.CameraView = 2;
        Assert.Equal(2, PlayerPrefs.GetInt("CameraView"));
    }

    [Fact]
    public void TheProBuildHoldsEveryProduct()
    {
        Master.ensureInit();
        Assert.False(Master.LiteVersion);
        foreach (int product in new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 19, 20, 21, 22 })
            Assert.True(ProductScenarioInformations.isProductPurchased(product), "product " + product);
    }

    [Fact]
    public void QualityPresetFollowsTheMachine()
    {
        Master.ensureInit();
        QualitySet.Init();
        // Four or more cores give the full preset, two or three cores (or a tablet) give medium,
        // and one core gives low.
        string expected = SystemInfo.processorCount >= 4 ? "Details Full" : SystemInfo.processorCount > 1 || Master.IsTablet ? "Details Medium" : "Details Low";
        Assert.Equal(expected, PlayerPrefs.GetString("DetailLevel"));
        Assert.Equal(QualitySet.GlobalLevel, QualitySettings.GetQualityLevel());

        // A saved preset wins over the machine's: Init reads it back, applies quality level 1 and
        // turns on forced memory release.
        PlayerPrefs.SetString("DetailLevel", "Details Low");
        QualitySet.Init();
        Assert.Equal(1, QualitySet.GlobalLevel);
        Assert.True(QualitySet.forceMemoryRelease);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }
}
