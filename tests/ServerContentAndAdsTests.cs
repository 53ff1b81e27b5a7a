/*
 * Runs the intro and menu scenes against a local ContentServer to check how fetched settings land
 * in PlayerPrefs, how the update prompt, intro banner and studio promo act on fetched or stored
 * values, and how ad rules and the no-ads popup gate interstitials. Each test starts from the
 * emptied PlayerPrefs and the cleared analytics and crash records of its base classes, so the
 * design events and custom exceptions it asserts are only its own. Fetches happen inside a using
 * block that keeps the server alive, and asserts after the block read only what was already stored
 * or cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fabric.Crashlytics;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class ServerContentAndAdsTests : ServicesTest
{
    /// <summary>The intro scene as the start builds it, and its object of type T.</summary>
    static T OpenIntro<T>() where T : Component
    {
        // Registering first lets LoadLevel find "intro"; one step runs the scene's first frame,
        // and FindObjectOfType gives null once the scene has moved on, which the offline test
        // relies on.
        Scenes.Register();
        Application.LoadLevel("intro");
        FrameLoop.Step();
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void ServerSettingsAreAppliedAndANewerRequiredVersionPromptsAMandatoryUpdate()
    {
        RemoteConfig config;
        using (ContentServer server = new ContentServer())
        {
            // One line has no "=" and the banner value holds a second "="; the asserts expect the
            // first line skipped and the value kept whole after its first "=".
            server.Put("/f18/cfg_pro_google.txt", "POPUPNOADS_REPETITIONS=2;4\nno setting here\nREQUIRED_VERSION=1.2.0\n" +
                "REQUIRED_VERSION_MANDATORY=YES\nRemote_Banner=http://promo.example/a;http://cdn.example/b=c.png\n");
            config = OpenIntro<RemoteConfig>();
            // REQUIRED_VERSION is written from the fetched file, so polling for it ends once the
            // result is stored.
            Assert.True(RunUntilFetched(() => PlayerPrefs.HasKey("REQUIRED_VERSION")));
        }
        FrameLoop.RunFrames(3);

        Assert.Equal("2;4", PlayerPrefs.GetString("POPUPNOADS_REPETITIONS"));
        Assert.Equal("http://promo.example/a;http://cdn.example/b=c.png", PlayerPrefs.GetString("Remote_Banner"));
        Assert.False(PlayerPrefs.HasKey("no setting here"));
        // LastDownloadConfig holds DateTime ticks as text; a stamp within the last minute shows
        // the fetch recorded its time.
        Assert.True(long.Parse(PlayerPrefs.GetString("LastDownloadConfig")) > DateTime.Now.AddMinutes(-1).Ticks);
        // A mandatory required version sends the intro to "black" with the popup up and the later
        // button hidden, leaving no way to put the update off.
        Assert.Equal("black", Application.loadedLevelName);
        Assert.True(config.UpdatePopup.activeSelf);
        Assert.False(config.UpdateLaterButton.activeSelf);

        // The View event was logged when the popup appeared; UpdateNow adds Ok and opens
        // Master.MarketUrl once.
        config.UpdateNow();
        Assert.Equal(Master.MarketUrl, FrameLoop.OpenedURLs.Single());
        Assert.Equal(new[] { "POPUPUPDATE:View", "POPUPUPDATE:Ok" }, GameAnalytics.DesignEvents.Where(e => e.StartsWith("POPUPUPDATE")));
    }

    [Fact]
    public void RemoteConfigWaitsItsIntervalAndOfflineChangesNothingButPromptsFromTheStoredVersion()
    {
        PlayerPrefs.SetString("POPUPNOADS_REPETITIONS", "3");
        PlayerPrefs.SetString("REQUIRED_VERSION", "2.0");
        // No server runs in this test; with the last download an hour back, no popup shows even
        // though a required version of 2.0 is stored.
        PlayerPrefs.SetString("LastDownloadConfig", DateTime.Now.AddHours(-1).Ticks.ToString());
        RemoteConfig waiting = OpenIntro<RemoteConfig>();
        FrameLoop.RunFrames(3);
        Assert.True(waiting != null && !waiting.UpdatePopup.activeSelf);

        // The build's own version and a 25-hour-old stamp: the fetch is due but gets no answer, so
        // the intro plays out and moves on.
        PlayerPrefs.SetString("REQUIRED_VERSION", DynamicBuildCode.VersionCode);
        PlayerPrefs.SetString("LastDownloadConfig", DateTime.Now.AddHours(-25).Ticks.ToString());
        RemoteConfig upToDate = OpenIntro<RemoteConfig>();
        FrameLoop.RunSeconds(Scenes.IntroSoundSeconds + 1f);
        // Unity's == reports a destroyed object as null, and the menu load has removed the intro's
        // RemoteConfig.
        Assert.True(upToDate == null);
        Assert.Equal("menu", Application.loadedLevelName);
        // The failed fetch left the stored schedule as it was.
        Assert.Equal("3", PlayerPrefs.GetString("POPUPNOADS_REPETITIONS"));

        // Same due stamp, but a stored version above the build's without the mandatory flag, so
        // the popup offers the later button.
        PlayerPrefs.SetString("REQUIRED_VERSION", "2.0");
        PlayerPrefs.SetString("LastDownloadConfig", DateTime.Now.AddHours(-25).Ticks.ToString());
        RemoteConfig config = OpenIntro<RemoteConfig>();
        FrameLoop.RunFrames(3);
        Assert.Equal("black", Application.loadedLevelName);
        Assert.True(config.UpdatePopup.activeSelf);
        Assert.True(config.UpdateLaterButton.activeSelf);

        // Close logs Later; within two frames the menu loads and the destroyed popup compares
        // equal to null.
        config.Close();
        FrameLoop.RunFrames(2);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.True(config.UpdatePopup == null);
        Assert.Equal(new[] { "POPUPUPDATE:View", "POPUPUPDATE:Later" }, GameAnalytics.DesignEvents.Where(e => e.StartsWith("POPUPUPDATE")));
    }

    [Fact]
    public void IntroBannerImageIsDownloadedOnceCachedAndATapOpensItsLink()
    {
        // The setting is link, then ";", then image URL; UNITY_WWW_HOST points its host at the
        // local server, which serves the image path.
        PlayerPrefs.SetString("Remote_Banner", "http://promo.example/page;http://cdn.example/img/promo.png");
        RemoteIntroAds banner;
        using (ContentServer server = new ContentServer())
        {
            server.Put("/img/promo.png", Png(6, 3));
            banner = OpenIntro<RemoteIntroAds>();
            // Polls until the texture takes the served 6 by 3 image, whose size UIStretch then
            // starts from.
            Assert.True(RunUntilFetched(() => banner.GetComponent<UITexture>().mainTexture.width == 6));
            Assert.Equal(new Vector2(6, 3), banner.GetComponent<UIStretch>().initialSize);
        }
        // The cached copy is named after the image file with ".png" added again.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "promo.png.png")));

        // A touch held for a single frame is a tap; clearing it after stops it from counting
        // again.
        Input.SetTouches(new Touch());
        FrameLoop.Step();
        Input.SetTouches();
        Assert.Equal("http://promo.example/page", FrameLoop.OpenedURLs.Single());
        // After the tap the banner disables itself, having logged two BANNERONE events.
        Assert.False(banner.enabled);
        Assert.Equal(2, GameAnalytics.DesignEvents.Count(e => e.StartsWith("BANNERONE:")));

        // The server is gone here, so a width of 6 shows the image came from the cached file.
        RemoteIntroAds offline = OpenIntro<RemoteIntroAds>();
        FrameLoop.RunFrames(2);
        Assert.Equal(6, offline.GetComponent<UITexture>().mainTexture.width);
    }

    [Fact]
    public void ABannerSettingWithoutImageFallsBackToTheBundledImageAndLink()
    {
        // With no ";" there is no image URL, and the test expects the bundled image and its own
        // link.
        PlayerPrefs.SetString("Remote_Banner", "http://promo.example/page");
        OpenIntro<RemoteIntroAds>();
        // In keyboard mode the banner reads mouse button 0; the finally puts both back even if the
        // step throws.
        Master.InputKeyboard = true;
        try
        {
            Input.SetMouseButton(0, true);
            FrameLoop.Step();
        }
        finally
        {
            Master.InputKeyboard = false;
            Input.SetMouseButton(0, false);
        }
        Assert.Equal("http://www.studio.example", FrameLoop.OpenedURLs.Single());
        Assert.Equal(new[] { "BANNERONE:View:IntroBanner", "BANNERONE:Choose:IntroBanner" }, GameAnalytics.DesignEvents.Where(e => e.StartsWith("BANNERONE")));
    }

    [Fact]
    public void TheMenuDownloadsThePromoThatTheStudioAdsViewShows()
    {
        // The first line is the promo's id, stored as CyvavanAdsId; the rest are key=value pairs
        // with per-language titles and descriptions.
        const string promo = "7\ntitle_english=Fly more\ndescription_english=A new game\nurl=http://promo.example/new\nicon=http://cdn.example/img/icon.png\n";
        MenuViewCyvavanAds view;
        using (ContentServer server = new ContentServer())
        {
            server.Put("/el/ads_google.txt", promo);
            server.Put("/img/icon.png", Png(2, 2));
            MenuMaster menu = OpenMenu();
            // The menu fetches the promo at start by itself and stores the whole text under
            // CyvavanAds.
            Assert.True(RunUntilFetched(() => PlayerPrefs.HasKey("CyvavanAds")));

            menu.LoadView("CyvavanAds");
            view = (MenuViewCyvavanAds)menu.GetView("CyvavanAds");
            // Loading the view makes it active and starts the icon download; the wait ends when
            // its texture is set.
            Assert.True(RunUntilFetched(() => view.BtnTexture.mainTexture != null));
            Assert.Same(view, menu.ActiveMenuView);
        }
        Assert.Equal("7", PlayerPrefs.GetString("CyvavanAdsId"));
        Assert.Equal("Fly more", view.LblTitle.text);
        Assert.Equal("A new game", view.LblDescription.text);
        // Showing the view stamps CyvavanAdsViewedDate.
        Assert.True(PlayerPrefs.HasKey("CyvavanAdsViewedDate"));
        view.LinkClick();
        Assert.Equal("http://promo.example/new", FrameLoop.OpenedURLs.Single());
    }

    [Fact]
    public void APromoWithARepeatedKeyIsDroppedAndTheLanguageTextIsPreferred()
    {
        // InitView reads CyvavanAds again on each call, so the test swaps the stored text between
        // calls.
        MenuViewCyvavanAds view = (MenuViewCyvavanAds)OpenMenu().GetView("CyvavanAds");
        string language = Master.CurrentLanguage;
        Master.CurrentLanguage = "italian";
        try
        {
            PlayerPrefs.SetString("CyvavanAds", "1\ntitle_english=Hello\ntitle_italian=Ciao\ndescription_english=Text");
            view.InitView();
            // The Italian title wins over the English one, and the description falls back to
            // English when no Italian key exists.
            Assert.Equal("Ciao", view.LblTitle.text);
            Assert.Equal("Text", view.LblDescription.text);

            // A repeated key rejects the whole promo: the labels keep the earlier text and the
            // stored promo is deleted.
            PlayerPrefs.SetString("CyvavanAds", "2\ntitle_english=Again\ntitle_english=Twice");
            view.InitView();
        }
        finally
        {
            Master.CurrentLanguage = language;
        }
        Assert.Equal("Ciao", view.LblTitle.text);
        Assert.False(PlayerPrefs.HasKey("CyvavanAds"));
    }

    [Fact]
    public void InterstitialMomentsFollowTheRulesAndOfferTheNoAdsProductWhichCallsBackOnClose()
    {
        Master.Ads = true;
        // Clears the rules iAD holds statically, so only the ones set below count.
        SetStatic(typeof(iAD), "Repetitions", new Dictionary<string, AdsRepetitions>());
        PlayerPrefs.SetString(iAD.GAME_START, "0:1");
        PlayerPrefs.SetString(iAD.GAME_END, "30:1");
        PlayerPrefs.SetString("POPUPNOADS_REPETITIONS", "2");
        new GameObject("ads", typeof(iAD));
        OpenMenu();
        PopupNoAds popup = FrameLoop.CreateSceneObject("PopupNoAds", typeof(PopupNoAds)).GetComponent<PopupNoAds>();
        int closed = 0;

        // A moment that shows no ad runs the callback at once and returns ADS_NO_SHOWED.
        Assert.Equal(iAD.WhatOccurAfterShowAds.ADS_NO_SHOWED, iAD.StaticShowInterstitialAndCall(iAD.GAME_START, () => closed++));
        Assert.Equal(1, closed);
        Assert.Equal(iAD.WhatOccurAfterShowAds.ADS_NO_SHOWED, iAD.StaticShowInterstitialAndCall(iAD.GAME_END, () => closed++));
        Assert.Equal(2, closed);
        Assert.Equal(1, PlayerPrefs.GetInt("POPUPNOADS_REQUEST"));
        // With the schedule of "2" reached, the third moment prompts the popup and holds the
        // callback back.
        Assert.Equal(iAD.WhatOccurAfterShowAds.PROMPT_POPUP, iAD.StaticShowInterstitialAndCall(iAD.GAME_START, () => closed++));
        Assert.Equal(2, closed);
        Assert.True(popup.popup.activeSelf);
        // The popup pauses the game; Close puts timeScale back to 1, runs the held callback and
        // logs NoThanks.
        Assert.Equal(0f, Time.timeScale);

        popup.Close();
        Assert.Equal(3, closed);
        Assert.False(popup.popup.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "POPUPNOADS:View", "POPUPNOADS:NoThanks" }, GameAnalytics.DesignEvents.Where(e => e.StartsWith("POPUPNOADS")));
    }

    [Fact]
    public void AdRulesStepThroughMinutesAndCountsAndABadRuleIsReportedAndIgnored()
    {
        // Rules are minutes:count separated by ";"; "5" has no colon, so it is dropped and
        // reported once, leaving two rules.
        AdsRepetitions rules = AdsRepetitions.Parse("t", "0:2;5;30:1");
        Assert.Equal(2, rules.repetitions.Count);
        Assert.Equal("AdsRepetition parse error", Crashlytics.CustomExceptions.Single().Name);

        // Rule 0:2 allows two shows in a row, then refuses.
        Assert.True(rules.canShow());
        Assert.True(rules.canShow());
        Assert.False(rules.canShow());
        // A last show 31 minutes back meets rule 30:1, which allows one more.
        PlayerPrefs.SetString("t_date_last_show", DateTime.Now.AddMinutes(-31).Ticks.ToString());
        Assert.True(rules.canShow());
        Assert.False(rules.canShow());
        Assert.Equal(2, PlayerPrefs.GetInt("tcurrent_repetition"));

        // A count of zero, or no rules at all, never allows a show.
        AdsRepetitions never = AdsRepetitions.Parse("n", "0:0");
        Assert.False(never.canShow());
        Assert.False(never.canShow());
        Assert.False(AdsRepetitions.Parse("e", "").canShow());
    }

    [Fact]
    public void ABadPopupScheduleKeepsTheDefaultAndShopNowOpensTheShopWithoutTheCloseCallback()
    {
        // "x" fails to parse, is reported, and the popup keeps its default schedule, under which
        // calls 1 and 4 show and calls 2 and 3 don't.
        PlayerPrefs.SetString("POPUPNOADS_REPETITIONS", "1;x");
        MenuMaster menu = OpenMenu();
        PopupNoAds popup = FrameLoop.CreateSceneObject("PopupNoAds", typeof(PopupNoAds)).GetComponent<PopupNoAds>();
        Assert.Equal("POPUPNOADS_REPETITIONS Parsing", Crashlytics.CustomExceptions.Single().Name);
        int closed = 0, shop = 0;

        Assert.True(popup.showIfNeeded(() => closed++, () => shop++));
        popup.Close();
        Assert.False(popup.showIfNeeded());
        Assert.False(popup.showIfNeeded());
        Assert.True(popup.showIfNeeded(() => closed++, () => shop++));
        // ShopNow runs the shop callback but not the close one, so closed stays at 1 from the
        // first Close; after two seconds ShopAndMore is active with ProductID -2.
        popup.ShopNow();
        FrameLoop.RunSeconds(2f);

        Assert.Equal(1, closed);
        Assert.Equal(1, shop);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("ShopAndMore", menu.ActiveMenuView.name);
        Assert.Equal(-2, MenuViewShopAndMore.ProductID);
    }

    [Fact]
    public void EachPhaseOfALevelsStepsIsReportedAtItsStartAndEnd()
    {
        // The Level object stays inactive so Unity calls no Awake on it, and SetStep alone drives
        // the steps.
        Master.currentPlayBox = PlayBox.GetMission(0, 0);
        new GameObject("MenuMaster", typeof(MenuMaster));
        GameObject levelObject = new GameObject("Level");
        levelObject.SetActive(false);
        Level level = levelObject.AddComponent<Level>();
        // Each DoneStep is accomplished at once, so SetStep(0) runs through all three: the two
        // phase-0 steps give one start and end pair, phase 1 the other, and CurrentStep ends null.
        level.Steps = new List<LevelStep> { new DoneStep(0), new DoneStep(0), new DoneStep(1) };

        level.SetStep(0);

        string id = Master.currentPlayBox.PlayID;
        Assert.Equal(new[] { "PHASESTEP:MissionStepStart:" + id + ":00_Start", "PHASESTEP:MissionStepEnd:" + id + ":00_End",
            "PHASESTEP:MissionStepStart:" + id + ":01_Start", "PHASESTEP:MissionStepEnd:" + id + ":01_End" }, GameAnalytics.DesignEvents);
        Assert.Null(level.CurrentStep);
    }

    /// <summary>A step that is accomplished as soon as it starts.</summary>
    class DoneStep : LevelStep
    {
        public DoneStep(int phase) : base(null) { levelPhaseID = phase; }

        /// <summary>
        /// Returning true lets the step pass on the first check.
        /// </summary>
        public override bool isAccomplished() { return true; }
    }
}
