/*
 * Starts the game through LaunchToMenu, which runs its startup until the Home view is shown.
 * Checks what a first run and an upgrade run save to PlayerPrefs, how MenuMaster swaps views
 * during a cross-fade, and what the Home view shows from saved progress.
 */
using System;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    /// <summary>
    /// CrossFadeEnd is private and never called here, so calls only counts messages sent to the
    /// view by name.
    /// </summary>
    class FadeEndProbe : MonoBehaviour
    {
        public int calls;
        void CrossFadeEnd() { calls++; }
    }

    [Fact]
    public void TheGameLaunchesToHomeAndSavesTheFirstRunSettings()
    {
        // Launched with empty prefs, so every value checked below is a first-run default.
        Launch game = LaunchToMenu();

        Assert.Equal("Home", game.ActiveView.name);
        // The instance is read through reflection from the launched game, and it is the menu
        // scene's MenuMaster subclass.
        Assert.Equal("MenuMasterMenu", game.Static("MenuMaster", "instance").GetType().Name);
        Assert.Equal(DynamicBuildCode.VersionCode, PlayerPrefs.GetString("Version"));
        Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("USERID")));
        Assert.Equal("R340", PlayerPrefs.GetString("Aircraft"));
        Assert.Equal("1", PlayerPrefs.GetString("TutorialOnStart"));
        Assert.Equal("day", PlayerPrefs.GetString("weathertime"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("weatherclouds"));
        // The first run marks every aircraft as already used.
        foreach (string model in AircraftsData.Aircraft.Keys)
            Assert.Equal(1, PlayerPrefs.GetInt("AIRCRAFT_IS_USED_" + model));
    }

    [Fact]
    public void ALaunchAfterAnUpdateTakesTheUpgradeBranch()
    {
        // An older saved version makes the launch take the upgrade path. That path rewrites the
        // shown aircraft and marks R138 as used, but leaves R47 unused.
        PlayerPrefs.SetString("Version", "0.9");
        PlayerPrefs.SetString("ShowedAircraft", "R340");
        PlayerPrefs.SetInt("AIRCRAFT_IS_USED_R47", 0);
        PlayerPrefs.SetInt("AIRCRAFT_IS_USED_R138", 0);

        LaunchToMenu();

        Assert.True(Logged("Update Version from 0.9"));
        Assert.Equal("R380", PlayerPrefs.GetString("ShowedAircraft"));
        Assert.Equal(0, PlayerPrefs.GetInt("AIRCRAFT_IS_USED_R47"));
        Assert.Equal(1, PlayerPrefs.GetInt("AIRCRAFT_IS_USED_R138"));
        Assert.Equal(DynamicBuildCode.VersionCode, PlayerPrefs.GetString("Version"));
    }

    [Fact]
    public void MenuViewsSwapAtTheCrossFadeMidpointOrAtOnce()
    {
        Scenes.Register();
        Application.LoadLevel("menu");
        FrameLoop.RunSeconds(2f);
        MenuMaster master = MenuMaster.instance;
        MenuView home = master.GetView("Home");
        FadeEndProbe probe = master.GetView("Exit").gameObject.AddComponent<FadeEndProbe>();

        // LoadView only starts the fade: Home stays active, with its Main hidden, until the views
        // swap at the midpoint.
        master.LoadView("Exit");
        Assert.Same(home, master.ActiveMenuView);
        Assert.False(home.Main.activeSelf);
        FrameLoop.RunSeconds(2f);
        Assert.Equal("Exit", master.ActiveMenuView.name);
        Assert.False(home.gameObject.activeSelf);
        // After the fade, Home is fully inactive and CrossFadeEnd has reached the new view exactly
        // once.
        Assert.Equal(1, probe.calls);

        // Loading the view already shown, or a name that matches no view, leaves nothing queued.
        master.LoadView("Exit");
        master.LoadView("NoSuchView");
        Assert.Null(master.MenuViewToLoad);
        FrameLoop.RunSeconds(2f);
        Assert.Equal("Exit", master.ActiveMenuView.name);

        // LoadViewImmediate swaps both objects in the same call, with no fade.
        master.LoadViewImmediate("Home");
        Assert.Same(home, master.ActiveMenuView);
        Assert.True(home.gameObject.activeSelf);
        Assert.False(master.GetView("Exit").gameObject.activeSelf);
    }

    [Fact]
    public void HomeShowsThePilotProfile()
    {
        // 7500 s is 2 h 5 min, shown as "02:05".
        PlayerPrefs.SetFloat("flighttime", 7500);
        PlayerPrefs.SetString("PilotName", "Ada");
        foreach (MissionSummary mission in MissionSummary.getMissions(0))
            mission.SaveSuccess();

        Component home = LaunchToMenu().ActiveView;

        Assert.Equal("Ada", Launch.Field<UILabel>(home, "LblPilotName").text);
        Assert.Equal("02:05", Launch.Field<UILabel>(home, "LblFlightHour").text);
        // Winning every mission of campaign 0 sets the rank sprite and hides the star; the rank
        // title appears after two seconds.
        Assert.Equal("grado_1_0", Launch.Field<UISprite>(home, "grado").spriteName);
        Assert.False(Launch.Field<UISprite>(home, "star").gameObject.activeSelf);
        FrameLoop.RunSeconds(2f);
        Assert.Equal("pilot_title_1", Launch.Field<Component>(home, "gradoLabel").GetComponent<UILabel>().text);
    }
}
