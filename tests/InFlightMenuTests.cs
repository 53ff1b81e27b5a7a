/*
 * Drives the level scene's menus frame by frame through FrameLoop. A level is either loaded with
 * LoadLevelScene, which goes through the scene load itself, or booted with LevelScene.Boot; the
 * test then calls the handlers the buttons would call and checks the views, the pause and the time
 * scale. Many values live in statics on Master, MenuMaster and PlayerPrefs, so Dispose restores
 * the menu choices after each test, and some tests clear a static before relying on it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level scene's menus (the start's own level scene, example/Level1.cs): terrain
/// loading, delayed start, the in-flight overlay, the pause, the results and the next level, the
/// map view, and the keyboard bindings.
/// </summary>
public class InFlightMenuTests : LevelTest
{
    /// <summary>
    /// Runs the base cleanup first, then puts back the Master choices that the level menus change,
    /// using the same reset as MenuJobTests.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        MenuJobTests.ResetMenuChoices();
    }

    /// <summary>
    /// The camera view is reset to 0, and the play and level class are stored before LoadLevel, so
    /// the scene built by the following Step starts with this play.
    /// </summary>
    static void LoadLevelScene(PlayBox play, System.Type levelClass)
    {
        LevelScene.Reset();
        Master.CameraView = 0;
        Master.currentPlayBox = play;
        Scenes.LevelClass = levelClass;
        Scenes.Register();
        Application.LoadLevel("level1");
        FrameLoop.Step();
    }

    [Fact]
    public void TheTerrainLoadingViewShowsTheProgressThenStartsTheMissionAndLaterResumesIt()
    {
        LoadLevelScene(PlayBox.GetMission(0, 0), typeof(Level_BaseMission));
        MenuViewLoadingTerrain loading = (MenuViewLoadingTerrain)MenuMaster.instance.GetView("LoadingTerrain");
        // Counts the frames where the bar is only part filled (0 < width < 800) while the game is
        // paused at time scale 0, which shows the flight stays frozen during the load.
        int partial = 0;
        Assert.True(FrameLoop.RunUntil(() =>
        {
            if (loading.ProgressBar.width > 0 && loading.ProgressBar.width < 800 && Master.Paused && Time.timeScale == 0f)
                partial++;
            return Level.ActiveLevel.Started;
        }, 600));
        Assert.True(partial > 0);
        // 800 is the full bar width once loading has finished.
        Assert.Equal(800, loading.ProgressBar.width);
        Assert.Equal("InGame", MenuMaster.instance.ActiveMenuView.name);
        Assert.False(Master.Paused);
        Assert.Equal(1f, Time.timeScale);

        // A later Completed call after a pause resumes the flight again, back to time scale 1.
        Level.ActiveLevel.SetPaused();
        loading.Completed();
        Assert.False(Master.Paused);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Logged("same key"));
    }

    [Fact]
    public void ADelayedStartBlursTheFlightBehindItAndStartsTheMissionOnce()
    {
        // Cleared first so that the later checks prove this run stored the loading texture.
        Master.LoadingTexture = null;
        LoadLevelScene(PlayBox.GetChallenger(1, 22), null);
        // A scene without the terrain-loading view: the level waits for its start view.
        MenuMaster.instance.GetView("LoadingTerrain").name = "NoLoadingView";
        Level.ActiveLevel.SetStartDelayed();
        MenuViewStart start = (MenuViewStart)MenuMaster.instance.ActiveMenuView;
        Assert.Equal("StartDelayed", start.name);
        // Waits up to 600 frames until every airport of RW_Main has its GameObject in the scene,
        // then two more frames before checking the background.
        Assert.True(FrameLoop.RunUntil(() => RW_Main.Airports.TrueForAll(a => GameObject.Find(a.Ident) != null), 600));
        FrameLoop.RunFrames(2);
        Assert.NotNull(start.Background.mainTexture);
        Assert.Same(start.Background.mainTexture, Master.LoadingTexture);
        // The background shows the stored loading texture with its in-game blur component turned
        // off, and the level has not started yet.
        Assert.False(start.Background.GetComponent<ScreenBlurInGame>().enabled);
        Assert.False(Level.ActiveLevel.Started);

        // A second StartLevel must not start the mission twice; one second of frames lets the view
        // change finish.
        start.StartLevel();
        start.StartLevel();
        FrameLoop.RunSeconds(1f);
        Assert.True(Level.ActiveLevel.Started);
        Assert.False(Master.Paused);
        Assert.Equal("InGame", MenuMaster.instance.ActiveMenuView.name);
        Assert.False(Logged("same key"));
        // Cleared again because LoadingTexture is static and would carry into later tests.
        Master.LoadingTexture = null;
    }

    [Fact]
    public void InFlightTheOverlaySpeedsUpAndChangesViewAndThePauseShowsThePlayThenGoesHome()
    {
        PlayBox play = PlayBox.GetMission(0, 2);
        LevelScene level = LevelScene.Boot(play, typeof(Level_BaseMission));
        MenuViewInGame inGame = (MenuViewInGame)level.View;
        // The time-acceleration button toggles between 3× and normal speed.
        inGame.TimeAccPressed();
        Assert.Equal(3f, Time.timeScale);
        inGame.TimeAccPressed();
        Assert.Equal(1f, Time.timeScale);
        // A press followed by a release switches the camera view once, from 0 to 1.
        inGame.OnViewPress(true);
        inGame.OnViewPress(false);
        Assert.Equal(1, level.Level.CameraView);
        level.Run(1.5f);
        // After 1.5 s of frames, FlightTime must lie within half a second either way.
        Assert.InRange(level.Level.FlightTime, 1f, 2f);

        // The pause view is filled from the current play: a mission shows the mission box rather
        // than the challenger box, and the title joins the level title and the airport name with "
        // - ".
        inGame.Pause();
        MenuViewPause pause = (MenuViewPause)level.View;
        Assert.True(Master.Paused);
        Assert.True(pause.missionInfoBox.activeSelf);
        Assert.False(pause.challengerInfoBox.activeSelf);
        Assert.Equal(play.levelTitle + " - " + play.mission.airport.Name, pause.menuMapManager.airportTitle.GetComponent<UILabel>().text);
        Assert.Equal(play.mission.weatherCondition.getMeteoIcon(), pause.menuWeatherManager.weatherIcon.spriteName);
        Assert.StartsWith("meteo_", pause.menuWeatherManager.weatherText.GetComponent<UILabel>().text);
        // Resume returns to the same in-game view instance once the half second of frames has
        // passed.
        pause.Resume();
        level.Run(0.5f);
        Assert.Same(inGame, level.View);
        Assert.False(Master.Paused);

        inGame.Pause();
        // Read while paused, so it must equal what Home saves under "flighttime".
        float flown = level.Level.FlightTime;
        FrameLoop.Scenes.Remove("menu");
        // Home first switches to the Loading view and saves the flight time; the menu scene only
        // becomes the loaded level on the next Step.
        pause.Home();
        Assert.Equal("Loading", level.View.name);
        Assert.Equal(flown, PlayerPrefs.GetFloat("flighttime"));
        FrameLoop.Step();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    /// <summary>
    /// Boots the given mission, runs up to 5 s of level time until the state is WIN, then skips to
    /// the results. The cast throws if Skip led anywhere but the Win view.
    /// </summary>
    static MenuViewWin WinMission(int mission)
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, mission), typeof(Level_BaseMission));
        Assert.True(level.RunUntil(() => Master.GameState == eGameState.WIN, 5f));
        ((MenuViewInGame)level.View).Skip();
        return (MenuViewWin)level.View;
    }

    [Fact]
    public void TheWinViewShowsTheMissionResultAndNextStartsTheNextMission()
    {
        // Mission 0 is won, so only the mission result panel is shown and Next is enabled.
        MenuViewWin win = WinMission(0);
        PlayBox play = Master.currentPlayBox;
        Assert.True(win.MissionResult.activeSelf);
        Assert.False(win.ChallengeResult.activeSelf || win.FastLandResult.activeSelf);
        Assert.StartsWith("mission_result_success", win.missionTitle.text);
        Assert.Equal(play.mission.weatherCondition.getMeteoIcon(), win.missionWeatherManager.weatherIcon.spriteName);
        Assert.True(win.nextButton.isEnabled);

        // Next fades to the NextLevel view. StartNextLevel then moves the current play on to
        // mission 0001 and asks for level1 again.
        win.Next();
        FrameLoop.RunSeconds(1f);
        MenuViewNext next = (MenuViewNext)MenuMaster.instance.ActiveMenuView;
        Assert.Equal("NextLevel", next.name);
        Assert.True(next.startPanelManager.missionText.GetComponent<UILabel>().text.Length > 0);
        next.StartNextLevel();
        Assert.Equal("0001", Master.currentPlayBox.mission.missionId);
        Assert.True(Logged("Play scene level1"));
    }

    [Fact]
    public void NextIntoAnotherCampaignTabGoesBackToTheCampaignWhichStartsThatPlay()
    {
        // After winning the first five missions and then mission 5, Next picks challenge 0000 on
        // campaign tab 1. Next therefore reloads the menu on the Campaign view with that tab
        // saved, instead of starting a level.
        Master.ensureInit();
        foreach (MissionSummary mission in MissionSummary.getMissions(0).Take(5))
            mission.SaveSuccess();
        Resources.Register("Scene/Rain", FrameLoop.CreateSceneObject("Rain", false));
        MenuViewWin win = WinMission(5);
        win.Next();
        Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == "menu" && MenuMaster.instance.Loading.activeSelf, 300));
        Assert.Equal("Campaign", MenuMaster.instance.ActiveMenuView.name);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstFlight_tabSelected"));
        Assert.Equal("0000", Master.currentPlayBox.challenge.challengerID);
        Assert.False(Master.AutoStartNext);
    }

    [Fact]
    public void KeyBindingsDriveTheControlsAndTheirHelpShowsTheBoundKeys()
    {
        // Default bindings are loaded before the boot, so getKeyCodeOf below returns the default
        // keys.
        InputKeys.Load(true);
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 3), typeof(Level_BaseMission));
        InputManager input = InputManager.ActiveInputManager;
        // The heading rotor is the child "HDG" on control panel 3.
        GUI_AutopilotRotor hdg = level.Level.ControlPanels[3].transform.Find("HDG").GetComponent<GUI_AutopilotRotor>();
        GameObject selector = FrameLoop.CreateSceneObject("Selector", typeof(SingleControlManager_RotatingSwitch));
        // Created inactive so the mappings and the help label can be set up first; SetActive(true)
        // then builds the help labels from them.
        GameObject binderObject = FrameLoop.CreateSceneObject("KeyBinder", false, typeof(KeyBinder));
        KeyBinder binder = binderObject.GetComponent<KeyBinder>();
        binder.HelpLabelReference.AddComponent<UILabel>();
        binder.HelpLabelReference.AddComponent<UIAnchor>();
        binder.HelpLabelReference.SetActive(false);
        binder.keyMapping = new[]
        {
            new KeyMapping { KeyCodeString = "KeyThrottleUp", MapType = KeyMapping.KeyMappingType.Throotle, value = 0.5f },
            new KeyMapping { KeyCodeString = "KeyFlapsDown", MapType = KeyMapping.KeyMappingType.Flap, value = 1f },
            new KeyMapping { KeyCodeString = "KeyGear", MapType = KeyMapping.KeyMappingType.Gear },
            new KeyMapping { KeyCodeString = "KeyAutoHDGUp", MapType = KeyMapping.KeyMappingType.Rotor, target = hdg.gameObject, value = 90f },
            new KeyMapping { KeyCodeString = "KeyAutoHDGOn", MapType = KeyMapping.KeyMappingType.Rotor, target = hdg.gameObject },
            new KeyMapping { KeyCodeString = "KeyAutoSelector", MapType = KeyMapping.KeyMappingType.Selector, target = selector },
        };
        binderObject.SetActive(true);
        // The six mappings give three help labels, whose text is these keypad keys.
        Assert.Equal(new[] { "Keypad8", "Keypad2", "Keypad0" }, binder.HelpObjects.GetComponentsInChildren<UILabel>(true).Select(l => l.text));

        // Known starting values make the changes below measurable.
        input.Flaps = 0f;
        input.Potenza = 0.2f;
        level.Aircraft.AutoPilot.hdgTarget = 350f;
        eGearState gear = input.StatoLandingGear;
        // Every mapped key and H are held together for half a second.
        foreach (string button in new[] { "KeyThrottleUp", "KeyFlapsDown", "KeyGear", "KeyAutoHDGUp", "KeyAutoHDGOn", "KeyAutoSelector" })
            Input.SetKey(InputKeys.getKeyCodeOf(button), true);
        Input.SetKey(KeyCode.H, true);
        level.Run(0.5f);
        Assert.True(binder.HelpObjects.activeSelf);
        // The throttle moves from 0.2 toward the mapping's 0.5, the flaps step to 10 and the gear
        // toggles once.
        Assert.InRange(input.Potenza, 0.4f, 0.5f);
        Assert.Equal(10f, input.Flaps);
        Assert.NotEqual(gear, input.StatoLandingGear);
        // 350 plus about 90 degrees a second for 0.5 s gives 395, which wraps to 35, inside 30–40.
        Assert.InRange(level.Aircraft.AutoPilot.hdgTarget, 30f, 40f);
        Assert.True(level.Aircraft.AutoPilot.hdgOn);
        Assert.False(StateManager.ActiveStateManager.missionTargetSelected);
        SingleControlManager_RotatingSwitch knob = selector.GetComponent<SingleControlManager_RotatingSwitch>();
        // The selector knob is turned to its custom angle; the knob's z rotation is negated before
        // the comparison.
        Assert.Equal(0f, Mathf.DeltaAngle(-knob.knob.localEulerAngles.z, knob.customAngle), 3);

        // Releasing H and Keypad0 hides the help within 0.1 s.
        Input.SetKey(KeyCode.H, false);
        Input.SetKey(KeyCode.Keypad0, false);
        level.Run(0.1f);
        Assert.False(binder.HelpObjects.activeSelf);
    }

    [Fact]
    public void TheMapViewShowsTheLoadedWorldAndGoesBackToThePause()
    {
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 4), typeof(Level_BaseMission));
        // Created inactive and appended to Views, since the view is found by name among Views.
        MenuViewMap map = FrameLoop.CreateSceneObject("Map", false, typeof(MenuViewMap), typeof(UIPanel)).GetComponent<MenuViewMap>();
        MenuMaster.instance.Views = MenuMaster.instance.Views.Concat(new MenuView[] { map }).ToArray();
        // Paused first, so that Back from the map returns to the pause view.
        level.Level.SetPaused();
        MenuMaster.instance.LoadViewImmediate("Map");
        // The map shows the world texture that the world manager loaded.
        Assert.Same(RW_WorldManager.instance.World, map.texture.mainTexture);
        map.Back();
        level.Run(1f);
        Assert.Equal("Pause", level.View.name);
    }
}
