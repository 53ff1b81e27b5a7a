/*
 * Runs the menu scene through FrameLoop and presses its buttons by calling their handlers, then
 * checks the views, the chosen play and the PlayerPrefs keys each menu job writes. OpenMenu brings
 * every test to Home with the same aircraft and bindings, Show moves to a view and waits out the
 * fade, and PlayThroughTheStartPanel follows a chosen play into the level scene. Progress is
 * seeded through PlayerPrefs, MissionSummary or ChallengerBase before the menu opens, since the
 * views read it as they are built. Master's menu choices are statics, so they are reset after each
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu jobs, in the menu scene as the start builds it (example/Scenes.cs), the
/// buttons pressed by calling the handlers NGUI would call.
/// </summary>
public class MenuJobTests : GameTest
{
    /// <summary>The menus' choices go back to what a new process has.</summary>
    public override void Dispose()
    {
        base.Dispose();
        ResetMenuChoices();
    }

    /// <summary>
    /// Internal so that InFlightMenuTests can reuse it. It puts back the menu, campaign, aircraft,
    /// weather engine, sensitivity and input choices that the tests start from.
    /// </summary>
    internal static void ResetMenuChoices()
    {
        Master.ActiveMenu = string.Empty;
        Master.AutoStartNext = false;
        Master.CampaignScenario = "FirstFlight";
        Master.Aircraft = Master.ShowedAircraft = "R340";
        Master.WeatherEngine = "settings";
        Master.Sensitivity = 0.5f;
        Master.InputKeyboard = false;
    }

    static MenuMaster OpenMenu()
    {
        Master.ensureInit();
        // ActiveMenu is cleared and the aircraft set to R340, so the menu opens the same way in
        // every test.
        Master.ActiveMenu = string.Empty;
        Master.Aircraft = Master.ShowedAircraft = "R340";
        // Default bindings, so key labels and key codes start from their defaults.
        InputKeys.Load(true);
        Scenes.Register();
        Application.LoadLevel("menu");
        // One second of frames lets the menu scene finish building and show its first view.
        FrameLoop.RunSeconds(1f);
        return MenuMaster.instance;
    }

    /// <summary>
    /// LoadView only starts a cross-fade, so a second of frames runs before the active view is
    /// read. The cast throws if a different view came up.
    /// </summary>
    static T Show<T>(string view) where T : MenuView
    {
        MenuMaster.instance.LoadView(view);
        FrameLoop.RunSeconds(1f);
        return (T)MenuMaster.instance.ActiveMenuView;
    }

    static PlayBoxManager[] Boxes(ScenarioMenuCampaign menu)
    {
        // One manager per campaign button, in button order, so index i is the i-th box on the
        // page.
        return menu.Buttons.Select(b => b.GetComponent<PlayBoxManager>()).ToArray();
    }

    /// <summary>The chosen play fades the start panel in; Play (or a free flight at once) asks for the level scene.</summary>
    static void PlayThroughTheStartPanel(bool press)
    {
        FrameLoop.Scenes.Remove("level1");
        FrameLoop.RunSeconds(0.5f);
        // The start panel belongs to the menu's Loading object and is shown while the menu view is
        // hidden.
        Loading loading = MenuMaster.instance.Loading.GetComponent<Loading>();
        Assert.True(loading.startPanelManager.gameObject.activeSelf);
        Assert.False(MenuMaster.instance.ActiveMenuView.gameObject.activeSelf);
        if (press)
            loading.Play();
        // Allows up to 120 frames for the level scene to be loaded.
        Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == "level1", 120));
    }

    [Fact]
    public void CampaignShowsTabsMissionsAndLocksAndStartsAMissionThroughTheStartPanel()
    {
        // Mission 0000 is won before the menu opens, so box 0 shows as completed and box 1 is
        // unlocked.
        PlayerPrefs.SetInt("el_mission_0000_Success", 1);
        OpenMenu();
        ScenarioMenuCampaign menu = (ScenarioMenuCampaign)Show<MenuViewCampaign>("Campaign").scenariosMenus[0];
        PlayBoxManager[] boxes = Boxes(menu);

        Assert.Equal(4, menu.tabs.Length);
        // The selected tab shows its tabOn marker and its button is disabled.
        Assert.True(menu.tabs[0].transform.Find("tabOn").gameObject.activeSelf);
        Assert.False(menu.tabs[1].transform.Find("tabOn").gameObject.activeSelf);
        Assert.False(menu.tabs[0].GetComponent<UIButton>().isEnabled);
        Assert.Equal("0001", boxes[1].playBox.mission.missionId);
        // Titles are numbered from 1, so box 1 reads "2." followed by its text key.
        Assert.Equal("2. mission0001_title", boxes[1].LblTitle.text);
        Assert.True(boxes[0].SprCompleted.enabled);
        Assert.False(boxes[1].locked);
        Assert.False(boxes[1].SprCompleted.enabled);
        // Box 2 stays locked because mission 0001 has not been won. A locked box shows the lock
        // sprite and its button is disabled.
        Assert.True(boxes[2].locked);
        Assert.True(boxes[2].SprLocked.enabled);
        Assert.False(boxes[2].button.isEnabled);

        // Tab 2 is saved as index 1. With only one mission won, every challenge on it is locked
        // and the info label gives the reason.
        menu.SelectTab2();
        FrameLoop.RunSeconds(2f);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstFlight_tabSelected"));
        Assert.True(boxes.All(b => b.playBox.isChallenge && b.locked));
        Assert.Equal("info_challenge1_locked_new", menu.infoLabel.text.Replace("\n", ""));

        menu.SelectTab1();
        FrameLoop.RunSeconds(1f);
        // Cleared so the clicks show which one chose a play; the locked box 2 chooses none.
        Master.currentPlayBox = null;
        boxes[2].OnClick();
        Assert.Null(Master.currentPlayBox);
        boxes[1].OnClick();
        Assert.Same(boxes[1].playBox, Master.currentPlayBox);
        Assert.Equal("Campaign", Master.ActiveMenu);
        PlayThroughTheStartPanel(true);
        // Starting the play saves tab index 0, the tab it came from.
        Assert.Equal(0, PlayerPrefs.GetInt("FirstFlight_tabSelected"));
    }

    [Fact]
    public void ChallengeTabsOpenWithThreeMissionsWonOrSixStarsOnTheTabBefore()
    {
        Master.ensureInit();
        // Three missions won open the first challenge tab, and two challenges at gold give six
        // stars, which open the next tab.
        foreach (MissionSummary mission in MissionSummary.getMissions(0).Take(3))
            mission.SaveSuccess();
        foreach (ChallengerBase c in ChallengerBase.getChallengers(0).Take(2))
            c.SaveLastValue(c.compareValue(c.targets.gold * 0.5f, c.targets.gold) > 0 ? c.targets.gold * 0.5f : c.targets.gold * 1.5f);
        // Tab index 1 is preselected, so Campaign opens on the first challenge tab.
        PlayerPrefs.SetInt("FirstFlight_tabSelected", 1);
        OpenMenu();
        ScenarioMenuCampaign menu = (ScenarioMenuCampaign)Show<MenuViewCampaign>("Campaign").scenariosMenus[0];
        PlayBoxManager[] boxes = Boxes(menu);

        Assert.True(boxes.All(b => b.playBox.isChallenge && !b.locked));
        ChallengerBase first = boxes[0].playBox.challenge;
        Assert.Equal(first.formatValue(first.targets.userRecord), boxes[0].LblRecord.text);
        // A gold record lights all three stars; box 2 has no record yet, so its label is empty.
        Assert.Equal(3, boxes[0].Stars.Count(s => s.enabled));
        Assert.Equal(string.Empty, boxes[2].LblRecord.text);

        menu.SelectTab3();
        FrameLoop.RunSeconds(1f);
        // Tab 3 starts at challenge index 6 and is open because tab 2 holds six stars; tab 4 stays
        // locked because tab 3 has none.
        Assert.Equal(6, boxes[0].playBox.challenge.index);
        Assert.True(boxes.All(b => !b.locked));
        menu.SelectTab4();
        FrameLoop.RunSeconds(1f);
        Assert.True(boxes.All(b => b.locked));
    }

    [Fact]
    public void FreeFlightSetUpShowsTheChoicesCyclesFailuresAndStartsTheSimulator()
    {
        // The weather comes from the settings, so the meteo icon must match
        // RW_Weather.GetFromSettings.
        PlayerPrefs.SetString("weatherengine", "settings");
        PlayerPrefs.SetFloat("weathertype", 0.5f);
        PlayerPrefs.SetFloat("weatherclouds", 1f);
        OpenMenu();
        ScenarioMenuFlightSimulator menu = (ScenarioMenuFlightSimulator)Show<MenuViewFlightSimulator>("FlightSimulator").scenariosMenus[0];

        RW_Airport airport = RW_Main.getAirport(Master.CurrentAirport);
        // The airport line begins with the airport name wrapped in NGUI bold markup.
        Assert.StartsWith("[b]" + airport.Name + "[/b]", menu.buttonAirport.transform.Find("StartDescription").GetComponent<UILabel>().text);
        Assert.Equal(AircraftsData.Aircraft["R340"].Title, menu.buttonAircraft.transform.Find("AircraftDescription").GetComponent<UILabel>().text);
        Assert.Equal("settings", Master.WeatherEngine);
        Assert.Equal(RW_Weather.GetFromSettings().getMeteoIcon(), menu.buttonMeteo.transform.Find("icon").GetComponent<UISprite>().spriteName);

        // Each click steps the R340 damage level, which is saved per aircraft: two clicks give 2
        // and the label FAILUREPROB2.
        menu.DamageLevelClick();
        menu.DamageLevelClick();
        Assert.Equal(2, PlayerPrefs.GetInt("AircraftSetup_DamageR340"));
        Assert.Equal("FAILUREPROB2", menu.buttonAircraft.transform.Find("FailureDescription").GetComponent<UILabel>().text);

        // startLand builds a Land flight-simulator play. This path loads the level at once, so no
        // Play press is needed.
        menu.startLand();
        Assert.True(Master.currentPlayBox.isFlightSimulator);
        Assert.Equal(FlightSimulator.FlightSimulatorType.Land, Master.currentPlayBox.flightSimulator.type);
        Assert.Equal("FlightSimulator", Master.ActiveMenu);
        PlayThroughTheStartPanel(false);
    }

    [Fact]
    public void TheAircraftCarouselSavesTheAircraftAndItsSetUp()
    {
        // Every aircraft but RN123 is marked used, so only RN123 shows as new.
        foreach (string model in AircraftsData.Aircraft.Keys)
            PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + model, model == "RN123" ? 0 : 1);
        OpenMenu();
        MenuViewAircraft view = Show<MenuViewAircraft>("Aircraft");
        SlideAircraft slide = view.slider;

        // One page on from R340 is RU145, saved as both the shown and the chosen aircraft. It is
        // unlocked, so the lock icon hides.
        slide.NextPage();
        Assert.Equal("RU145", PlayerPrefs.GetString("ShowedAircraft"));
        Assert.Equal("RU145", PlayerPrefs.GetString("Aircraft"));
        Assert.True(slide.lockIcon.isHide);
        AircraftListItem[] items = view.GetComponentsInChildren<AircraftListItem>();
        // Three list items per aircraft.
        Assert.Equal(3 * AircraftsData.Aircraft.Count, items.Length);
        Assert.True(items.Where(i => i.sprNew.enabled).All(i => i.title.text == AircraftsData.Aircraft["RN123"].Title));

        // Picking R138 from the list shows it; its set-up values are then saved under keys ending
        // in the model name.
        items.First(i => i.title.text == AircraftsData.Aircraft["R138"].Title).Action();
        Assert.Equal("R138", PlayerPrefs.GetString("ShowedAircraft"));
        view.CloseOpen_Setup();
        FrameLoop.RunSeconds(1f);
        Assert.True(view.SetupPanel.activeSelf);
        slide.Slider_AircraftSetup_StartFuel.value = 0.8f;
        slide.AircraftStartFuelChange();
        slide.Slider_AircraftSetup_Load.value = 0.3f;
        slide.AircraftLoadChange();
        slide.DamageLevelClick();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("AircraftSetup_StartFuelR138"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("AircraftSetup_LoadR138"));
        Assert.Equal(1, PlayerPrefs.GetInt("AircraftSetup_DamageR138"));

        // Selecting returns to Home with R138 as the aircraft, and no exception is logged.
        view.AircraftSelectOrBuy();
        FrameLoop.RunSeconds(1f);
        Assert.Equal("Home", MenuMaster.instance.ActiveMenuView.name);
        Assert.Equal("R138", Master.Aircraft);
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void SettingsAreSavedOnHomeStatsShownAndLinksOpened()
    {
        PlayerPrefs.SetInt("el_mission_0000_Success", 1);
        OpenMenu();
        MenuViewSettings view = Show<MenuViewSettings>("Settings");
        // One of 36 missions won appears as the first line of the result label.
        Assert.Equal("1/36", view.LabelResult.text.Split('\n')[0]);

        // Opening a settings panel remembers it under LastSettings.
        view.Audio();
        FrameLoop.RunSeconds(1f);
        Assert.True(view.Panels.Single(p => p.name == "Audio").activeSelf);
        Assert.Equal("Audio", PlayerPrefs.GetString("LastSettings"));

        // Tab and newline characters are stripped from the pilot name as it changes.
        view.InpPilot.value = "Ada\t\n";
        view.PilotNameChange();
        Assert.Equal("Ada", view.InpPilot.value);
        // The remaining changes are only saved by Home. The empty name becomes PILOT1, quality 0.3
        // maps to Details Medium, and the zeroed sliders save "0".
        view.InpPilot.value = "";
        view.SldSensitivity.value = 0.7f;
        view.SldQuality.value = 0.3f;
        view.QualityChanged();
        view.SldRadio.value = 0;
        view.SldMusic.value = 0;
        view.SldFullScreen.value = 1;
        // Rate and Web open their links in that order.
        view.Rate();
        view.Web();
        view.Home();
        Assert.Equal("PILOT1", PlayerPrefs.GetString("PilotName"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("Sensitivity"));
        Assert.Equal("Details Medium", PlayerPrefs.GetString("DetailLevel"));
        Assert.Equal("0", PlayerPrefs.GetString("AudioRadioEnabled"));
        Assert.Equal("0", PlayerPrefs.GetString("MusicEnabled"));
        Assert.Equal("1", PlayerPrefs.GetString("ImmersiveMode"));
        Assert.Equal(new[] { Master.MarketUrl, "http://www.studio.example" }, FrameLoop.OpenedURLs);
    }

    [Fact]
    public void TheKeysMenuListsRebindsAndResetsTheBindings()
    {
        OpenMenu();
        MenuViewSettings settings = Show<MenuViewSettings>("Settings");
        settings.SldKeys.value = 1;
        // SetupKeys, with the keys slider at 1, opens the Keys view.
        settings.SetupKeys();
        FrameLoop.RunSeconds(1f);
        MenuViewKeys keys = (MenuViewKeys)MenuMaster.instance.ActiveMenuView;
        InputKeyText[] rows = keys.grid.GetComponentsInChildren<InputKeyText>();
        // There are 53 binding rows with THROTTLE UP first, and the brake starts on its default
        // key B.
        Assert.Equal(53, rows.Length);
        Assert.Equal("THROTTLE UP", rows[0].transform.Find("KeyName").GetComponent<UILabel>().text);
        InputKeyText brake = rows.Single(r => r.KeyPrefCode == "KeyBrake");
        Assert.Equal("B", brake.LblKey.text);

        // A click waits for a key and shows "?". The key held for one frame becomes the binding,
        // which is shown, saved and returned by getKeyCodeOf.
        brake.OnClick();
        Assert.Equal("?", brake.LblKey.text);
        Input.SetKey(KeyCode.Y, true);
        FrameLoop.Step();
        Input.SetKey(KeyCode.Y, false);
        Assert.Equal("Y", brake.LblKey.text);
        Assert.Equal("Y", PlayerPrefs.GetString("KeyBrake"));
        Assert.Equal(KeyCode.Y, InputKeys.getKeyCodeOf("KeyBrake"));

        // Escape while waiting cancels the change and keeps Y.
        brake.OnClick();
        Input.SetKey(KeyCode.Escape, true);
        FrameLoop.Step();
        Input.SetKey(KeyCode.Escape, false);
        Assert.Equal("Y", brake.LblKey.text);

        // Reset restores the default B in both the label and the lookup.
        keys.Reset();
        Assert.Equal("B", brake.LblKey.text);
        Assert.Equal(KeyCode.B, InputKeys.getKeyCodeOf("KeyBrake"));
        // Leaving and reopening the view must not add the rows a second time.
        keys.Home();
        FrameLoop.RunSeconds(1f);
        MenuMaster.instance.LoadView("Keys");
        FrameLoop.RunSeconds(1f);
        Assert.Equal(53, keys.grid.GetComponentsInChildren<InputKeyText>().Length);
    }

    /// <summary>
    /// Holds the key for one frame, then steps once more with it released so the next read sees it
    /// up.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        FrameLoop.Step();
        Input.SetKey(key, false);
        FrameLoop.Step();
    }

    [Fact]
    public void KeysReboundInTheMenuActInFlightAfterARestart()
    {
        // The Windows player platform is set before the menu opens, and set again after
        // FrameLoop.Reset.
        Application.platform = RuntimePlatform.WindowsPlayer;
        OpenMenu();
        MenuViewSettings settings = Show<MenuViewSettings>("Settings");
        settings.SldKeys.value = 1;
        settings.SetupKeys();
        FrameLoop.RunSeconds(1f);
        InputKeyText[] rows = ((MenuViewKeys)MenuMaster.instance.ActiveMenuView).grid.GetComponentsInChildren<InputKeyText>();
        InputKeyText brake = rows.Single(r => r.KeyPrefCode == "KeyBrake");
        InputKeyText throttle = rows.Single(r => r.KeyPrefCode == "KeyThrottleUp");
        brake.OnClick();
        Press(KeyCode.Y);
        throttle.OnClick();
        // A mouse button pressed while waiting is not taken as a binding; the row keeps "?" until
        // U is pressed.
        Press(KeyCode.Mouse0);
        Assert.Equal("?", throttle.LblKey.text);
        Press(KeyCode.U);
        Assert.Equal("U", throttle.LblKey.text);

        FrameLoop.Reset();
        Application.platform = RuntimePlatform.WindowsPlayer;
        // A fresh launch reads the saved bindings, and the lookup goes through the launched game's
        // InputKeys by reflection.
        Launch game = LaunchToMenu();
        System.Reflection.MethodInfo bound = game.Type("InputKeys").GetMethod("getKeyCodeOf");
        Assert.Equal(KeyCode.Y, bound.Invoke(null, new object[] { "KeyBrake" }));
        Assert.Equal(KeyCode.U, bound.Invoke(null, new object[] { "KeyThrottleUp" }));
        // The flight runs here as in the restarted game, whose start took these bindings and keyboard input.
        Master.InputKeyboard = true;
        LevelScene level = LevelScene.Boot(PlayBox.GetMission(0, 3));
        InputManager input = InputManager.ActiveInputManager;
        input.Potenza = 0.2f;
        // The old keys B and W no longer act.
        Input.SetKey(KeyCode.B, true);
        Input.SetKey(KeyCode.W, true);
        level.Run(0.5f);
        Assert.Equal(0f, input.Airbrake);
        Assert.Equal(0.2f, input.Potenza);
        // The rebound Y and U do act: within half a second the airbrake is nearly full and the
        // throttle rises from 0.2 into 0.4–0.5.
        Input.SetKey(KeyCode.Y, true);
        Input.SetKey(KeyCode.U, true);
        level.Run(0.5f);
        Assert.InRange(input.Airbrake, 0.9f, 1f);
        Assert.InRange(input.Potenza, 0.4f, 0.5f);
        // The rudder-left key held takes the rudder to its stop; the released rudder-right key does not pull it back.
        Input.SetKey(KeyCode.Z, true);
        level.Run(2f);
        Assert.InRange(input.RudderValue, -1f, -0.9f);
    }

    [Fact]
    public void ResetWipesProgressAndSettingsButKeepsLanguageAndUser()
    {
        PlayerPrefs.SetInt("el_mission_0000_Success", 1);
        OpenMenu();
        PlayerPrefs.SetString("Language", "Italian");
        PlayerPrefs.SetString("PilotName", "Ada");
        PlayerPrefs.SetString("KeyBrake", "Y");
        string user = Master.userid;
        MenuViewSettings settings = Show<MenuViewSettings>("Settings");
        // With the slider at 0.9, Reset does nothing and Settings stays shown. With it at 1, Reset
        // opens the Reset view, whose own Reset wipes the data and returns to Settings.
        settings.SldReset.value = 0.9f;
        settings.Reset();
        FrameLoop.RunSeconds(1f);
        Assert.Same(settings, MenuMaster.instance.ActiveMenuView);
        settings.SldReset.value = 1;
        settings.Reset();
        Show<MenuViewReset>("Reset").Reset();
        FrameLoop.RunSeconds(1f);

        Assert.Same(settings, MenuMaster.instance.ActiveMenuView);
        // Progress and the pilot name are removed, while the language and USERID are kept. The
        // first-run defaults and the default brake key are written again.
        Assert.False(PlayerPrefs.HasKey("el_mission_0000_Success"));
        Assert.False(MissionSummary.getMission(0, 0).success);
        Assert.False(PlayerPrefs.HasKey("PilotName"));
        Assert.Equal("Italian", PlayerPrefs.GetString("Language"));
        Assert.Equal(user, PlayerPrefs.GetString("USERID"));
        Assert.Equal("1", PlayerPrefs.GetString("TutorialOnStart"));
        Assert.Equal(1, PlayerPrefs.GetInt("AIRCRAFT_IS_USED_R77"));
        Assert.Equal("B", PlayerPrefs.GetString("KeyBrake"));
    }

    [Fact]
    public void TheWeatherSetUpLoadsAndSavesItsSlidersKeepingRainUnderOvercast()
    {
        PlayerPrefs.SetString("weatherengine", "settings");
        PlayerPrefs.SetFloat("weathertime", 0.25f);
        PlayerPrefs.SetFloat("weatherwind", 0.4f);
        OpenMenu();
        MenuViewMeteo view = Show<MenuViewMeteo>("Meteo");
        // The saved "settings" engine shows as mode 1.
        Assert.Equal(1f, view.SldMode.value);
        Assert.Equal(0.25f, view.SldTime.value);
        Assert.Equal(0.2f, view.SldClouds.value);
        view.MeteoTime();
        // A time of 0.25 of a day is 6 hours, shown as UTC 06:00.
        Assert.Equal("TIME UTC 06:00", view.LblMeteoTime.text);

        view.SldType.value = 0.5f;
        view.MeteoType();
        // Choosing rain forces the clouds to full overcast; lowering the clouds to 0.75 then
        // resets the type to 0.
        Assert.Equal("meteo_RAIN", view.LblMeteoType.text);
        Assert.Equal(1f, view.SldClouds.value);
        view.SldClouds.value = 0.75f;
        view.MeteoClouds();
        Assert.Equal(0f, view.SldType.value);
        view.SldType.value = 0.25f;
        view.MeteoType();
        // Mode 0.5 saves the engine as random. All the values are saved on Home, which returns to
        // FlightSimulator.
        view.SldMode.value = 0.5f;
        view.Home();
        FrameLoop.RunSeconds(1f);

        Assert.Equal("random", PlayerPrefs.GetString("weatherengine"));
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("weatherclouds"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("weathertype"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("weatherwind"));
        Assert.Equal("FlightSimulator", MenuMaster.instance.ActiveMenuView.name);
    }

    /// <summary>The fast landing's start panel checks one damage level at a time, and the one chosen is the landing's.</summary>
    [Fact]
    public void ChoosingADamageLevelOnTheStartPanelChecksOnlyItAndSetsTheLandingsLevel()
    {
        Master.ensureInit();
        // With three missions won, FastLand opens the start panel. With none won, it shows the
        // training advice instead, as the last test shows.
        foreach (MissionSummary mission in MissionSummary.getMissions(0).Take(3))
            mission.SaveSuccess();
        OpenMenu();
        ((MenuViewHome)MenuMaster.instance.ActiveMenuView).FastLand();
        FrameLoop.RunSeconds(1f);
        UIToggle[] levels = MenuMaster.instance.Loading.GetComponent<Loading>().FastLandSelectionGroup.GetComponentsInChildren<UIToggle>();
        // The first damage level starts checked.
        Assert.True(levels[0].value);

        // The message is sent as NGUI would send it on a click. Only toggle 2 stays on, and its
        // index becomes the landing's damage level and is saved.
        levels[2].SendMessage("OnClick");
        Assert.Equal(new[] { false, false, true, false, false, false }, levels.Select(t => t.value));
        Assert.Equal(2, Master.currentPlayBox.fastland.DamageLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("fastland_selectedlevel"));
    }

    [Fact]
    public void TheSmallViewsConfirmQuittingAdviseTrainingAndGoHome()
    {
        OpenMenu();
        MenuViewHome home = (MenuViewHome)MenuMaster.instance.ActiveMenuView;
        home.FastLand();
        FrameLoop.RunSeconds(1f);
        MenuViewConsiglioAtterraOra advice = (MenuViewConsiglioAtterraOra)MenuMaster.instance.ActiveMenuView;
        Assert.Equal("ConsiglioAtterraOra", advice.name);
        // Taking the training advice opens the campaign on tab 0; the −1 default shows that the
        // key was really written.
        advice.Addestramento();
        FrameLoop.RunSeconds(1f);
        Assert.Equal("Campaign", MenuMaster.instance.ActiveMenuView.name);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstFlight_tabSelected", -1));

        Show<MenuView>("Home");
        // Back from the exit view returns Home without quitting, while Exit asks to quit.
        home.Quit();
        FrameLoop.RunSeconds(1f);
        MenuViewExit exit = (MenuViewExit)MenuMaster.instance.ActiveMenuView;
        exit.Back();
        FrameLoop.RunSeconds(1f);
        Assert.Same(home, MenuMaster.instance.ActiveMenuView);
        Assert.False(FrameLoop.QuitRequested);
        home.Quit();
        FrameLoop.RunSeconds(1f);
        exit.Exit();
        Assert.True(FrameLoop.QuitRequested);

        // The Hack view is added to Views by hand, and its Home goes back to the Home view.
        MenuViewHack hack = FrameLoop.CreateSceneObject("Hack", typeof(MenuViewHack)).GetComponent<MenuViewHack>();
        MenuMaster.instance.Views = MenuMaster.instance.Views.Concat(new MenuView[] { hack }).ToArray();
        Show<MenuView>("Hack").GetComponent<MenuViewHack>().Home();
        FrameLoop.RunSeconds(1f);
        Assert.Same(home, MenuMaster.instance.ActiveMenuView);
    }
}
