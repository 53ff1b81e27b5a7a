/*
 * Results screen for a won play, driven by the shared Master.currentPlayBox. InitView shows the
 * panel for the current play type and logs end-of-level analytics once per instance. It then loads
 * next-play data and enables the Next button only when a next level exists. Home, Restart, Next
 * and Replay each log an event for the play type and then switch scene or view, some of them
 * through an interstitial callback. Update maps the restart and pause keys onto Restart and Next.
 */
using System.Linq;
using UnityEngine;

public class MenuViewWin : MenuView
{
    public UIButton nextButton;

    public GameObject MissionResult;
    public GameObject ChallengeResult;
    public GameObject FastLandResult;

    public MenuMapManager menuMissionMapManager;
    public MenuMapManager menuFastLandMapManager;

    public MenuWeatherManager missionWeatherManager;
    public MenuWeatherManager fastlandWeatherManager;

    public ChallengerResultManager challengerResultManager;
    public UILabelWriter challengerTitle;
    public UILabelWriter challengerResultDesc;
    public UILabelWriter challengerResult;
    public UILabelWriter totalStars;

    public UILabel missionTitle;

    public FastLandResultManager fastLandResultManager;

    /// <summary>
    /// Set on the first InitView so that repeated InitView calls on this view log the end-of-level
    /// analytics only once.
    /// </summary>
    private bool analitycsSended;

    /// <summary>
    /// Limits the interstitial that follows a skipped level to the first InitView of this view
    /// instance.
    /// </summary>
    private bool firstTime = true;
    public override void InitView()
    {
        iAD.LoadBannerIfNeeded("banner_game_end_win");
        if (Level.ActiveLevel.skipPressed && firstTime)
        {
            iAD.StaticShowInterstitial("game_legacy", null, null);
            firstTime = false;
        }

        base.InitView();

        // Restores normal time speed, whatever speed the game left behind.
        Time.timeScale = 1;

        // Only the first matching play type is shown; a flight-simulator play matches none of
        // these, so every result panel is left as it was.
        if (Master.currentPlayBox.isMission)
        {
            initFromMission(Master.currentPlayBox.levelTitle, Master.currentPlayBox.mission, false);
        }
        else if (Master.currentPlayBox.isChallenge)
        {
            initFromChallenger(Master.currentPlayBox.challenge, false);
        }
        else if (Master.currentPlayBox.isFastLand)
        {
            initFromFastLand(Master.currentPlayBox.levelTitle, Master.currentPlayBox.fastland, false);
        }

        if (!analitycsSended)
        {
            analitycsSended = true;
            if (Master.currentPlayBox.isFastLand)
            {
                Fabric.Answers.Answers.LogLevelEnd("LANDNOW");
                RAnalytics.DesignEvents("LANDNOW", "Results", "TotalResults");
                RAnalytics.DesignEvents("LANDNOW", "Results", "MissionWin", Master.Aircraft, Master.currentPlayBox.level.ToString());
            }
            else if (Master.currentPlayBox.isMission)
            {
                Fabric.Answers.Answers.LogLevelEnd("CAREER");
                RAnalytics.DesignEvents("CAREER", "Results", "TotalResults");
                RAnalytics.DesignEvents("CAREER", "Results", "MissionWin", Master.currentPlayBox.PlayID + "_Win", "1_Win");
            }
            else if (Master.currentPlayBox.isChallenge)
            {
                Fabric.Answers.Answers.LogLevelEnd("CAREER");
                RAnalytics.DesignEvents("CAREER", "Results", "TotalResults");
                RAnalytics.DesignEvents("CAREER", "Results", "MissionWin", Master.currentPlayBox.PlayID + "_Win", string.Format("{0}_Win", Master.currentPlayBox.challenge.startsAcquiredForLastPlay));
            }
            else if (Master.currentPlayBox.isFlightSimulator)
            {
                Fabric.Answers.Answers.LogLevelEnd("FLIGHTSIM");
                RAnalytics.DesignEvents("FLIGHTSIM", "Results", "TotalResults");
                RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionWin", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
            }
        }

        // The Next button state set here also gates the pause-key shortcut in Update.
        Master.currentPlayBox.loadDataForNextPlay();
        nextButton.isEnabled = Master.currentPlayBox.hasNextLevel;
    }

    /// <summary>
    /// Returns the localized new-trophy line with the trophy title filled in, or an empty string
    /// when Master.newThrophy returns null; for example, forWhat "challenge" reads the key
    /// challenge_result_newtrophy.
    /// </summary>
    public string getNewThrophyString(string forWhat)
    {
        var newTrophy = Master.newThrophy();
        if (newTrophy != null)
            return string.Format(Localization.Get(forWhat + "_result_newtrophy"), newTrophy.title);
        return string.Empty;
    }

    public void initFromChallenger(ChallengerBase challenger, bool animated)
    {
        ChallengeResult.SetActive(true);
        MissionResult.SetActive(false);
        FastLandResult.SetActive(false);

        // The description key joins a medal with a record status; for example, an overall silver
        // medal plus a beaten record gives challenge_result_silver_newrecord.
        string resKey = "challenge_result_";
        if (challenger.hasGold())
        {
            resKey += "gold";
        }
        else if (challenger.hasSilver())
        {
            resKey += "silver";
        }
        else if (challenger.hasBronze())
        {
            resKey += "bronze";
        }
        else
        {
            resKey += "fail";
        }

        // The title judges only the last play's value, while the description above uses the medal
        // checks called without arguments.
        string resTitleKey = "challenge_result_";
        if (challenger.hasGold(challenger.targets.lastPlay))
        {
            resTitleKey += "gold_title";
        }
        else if (challenger.hasSilver(challenger.targets.lastPlay))
        {
            resTitleKey += "silver_title";
        }
        else if (challenger.hasBronze(challenger.targets.lastPlay))
        {
            resTitleKey += "bronze_title";
        }
        else
        {
            resTitleKey += "fail_title";
        }

        // A lastRecord of -1 adds _first to the description only; the title gets _newrecord only
        // when compareValue of the last record against the user record is negative.
        if (challenger.targets.lastRecord == -1)
        {
            resKey += "_first";
        }
        else if (challenger.compareValue(challenger.targets.lastRecord, challenger.targets.userRecord) < 0)
        {
            resKey += "_newrecord";
            resTitleKey += "_newrecord";
        }
        else
        {
            resKey += "_norecord";
        }

        challengerTitle.setText(Master.currentPlayBox.TitleAndNumber, animated);
        challengerResult.setText(challenger.formatValue(challenger.targets.lastPlay) + "\n" + Localization.Get(resTitleKey), animated);
        // The description always animates, whatever the animated argument says.
        challengerResultDesc.setText(Localization.Get(resKey) + getNewThrophyString("challenge"), true);

        // The result manager is also always animated.
        challengerResultManager.initFromChallenger(challenger, true);

        // Stars are counted against three per challenge of this level; for example, 4 challenges
        // with 7 stars earned shows 7/12.
        var challenges = ChallengerBase.getChallengers(Master.currentPlayBox.level);
        int stars = ChallengerBase.getSumOfStarsOf(challenges);
        totalStars.setText(string.Format("{0}/{1}", stars, challenges.Count() * 3), animated);

    }

    /// <summary>
    /// Shows only the mission panel, with the map set to the mission's airport and the success
    /// title followed by any new-trophy line.
    /// </summary>
    public void initFromMission(string scenario, MissionSummary mission, bool animated)
    {
        menuMissionMapManager.initFromAirport(scenario, mission.airport, animated);

        ChallengeResult.SetActive(false);
        MissionResult.SetActive(true);
        FastLandResult.SetActive(false);

        missionTitle.text = Localization.Get("mission_result_success") + getNewThrophyString("mission");

        missionWeatherManager.initFromMission(mission, animated);
    }

    /// <summary>
    /// Shows only the fast-land panel, with its map, its weather and the success-landing result.
    /// </summary>
    public void initFromFastLand(string scenario, FastLand fastLand, bool animated)
    {
        menuFastLandMapManager.initFromAirport(scenario, fastLand.airport, animated);
        ChallengeResult.SetActive(false);
        MissionResult.SetActive(false);
        FastLandResult.SetActive(true);
        fastlandWeatherManager.initFromFastLand(fastLand, animated);
        fastLandResultManager.InitForSuccessLanding();
    }

    /// <summary>
    /// Logs the menu event for the play type; the scene switch back to the main menu runs in the
    /// callback passed to the interstitial call.
    /// </summary>
    public void Home()
    {
        if (Master.currentPlayBox.isFastLand)
        {
            RAnalytics.DesignEvents("LANDNOW", "Results", "MissionMenu", Master.Aircraft, Master.currentPlayBox.level.ToString());
        }
        else if (Master.currentPlayBox.isMission)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionMenu", Master.currentPlayBox.PlayID + "_Menu");
        }
        else if (Master.currentPlayBox.isChallenge)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionMenu", Master.currentPlayBox.PlayID + "_Menu");
        }
        else if (Master.currentPlayBox.isFlightSimulator)
        {
            RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionMenu", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
        }

        iAD.StaticShowInterstitialAndCall("game_end", () =>
        {
            Time.timeScale = 1;
            MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
        });
    }

    /// <summary>
    /// Logs the retry event; the callback recalibrates input, restores time speed and reloads the
    /// currently loaded scene.
    /// </summary>
    public void Restart()
    {
        if (Master.currentPlayBox.isFastLand)
        {
            RAnalytics.DesignEvents("LANDNOW", "Results", "MissionRetry", Master.Aircraft, Master.currentPlayBox.level.ToString());
        }
        else if (Master.currentPlayBox.isMission)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID + "_Retry", "1_Retry");
        }
        else if (Master.currentPlayBox.isChallenge)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID + "_Retry", string.Format("{0}_Retry", Master.currentPlayBox.challenge.startsAcquiredForLastPlay));
        }
        else if (Master.currentPlayBox.isFlightSimulator)
        {
            RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionRetry", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
        }

        iAD.ShowEndOrStartInterstitialAndCall(() =>
        {
            InputManager.ActiveInputManager.SetCalibration();
            Time.timeScale = 1;
            MenuMaster.PlaySceneLevel(Application.loadedLevelName);
        });
    }

    /// <summary>
    /// When goToMenu is set, this stores campaign state for the menu and saves the next tab index
    /// under the key "&lt;scenario&gt;_tabSelected". Otherwise it logs the next event and opens the
    /// NextLevel view through an interstitial.
    /// </summary>
    public void Next()
    {
        if (Master.currentPlayBox.goToMenu)
        {
            Master.ActiveMenu = "Campaign";
            Master.CampaignScenario = Master.currentPlayBox.nextScenarioID;
            PlayerPrefs.SetInt(Master.CampaignScenario + "_tabSelected", Master.currentPlayBox.nextTabIndex);
            Master.AutoStartNext = true;
            // Reuses Home for its menu event, interstitial and main-menu load.
            Home();
        }
        else
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionNext", Master.currentPlayBox.PlayID + "_Next");
            iAD.StaticShowInterstitialAndCall("game_end", () =>
            {
                MenuMaster.instance.LoadView("NextLevel");
            });
        }
    }

    /// <summary>
    /// Logs the replay event and opens the Replay view directly, with no interstitial.
    /// </summary>
    public void Replay()
    {
        if (Master.currentPlayBox.isFastLand)
        {
            RAnalytics.DesignEvents("LANDNOW", "Results", "MissionReplay", Master.Aircraft, Master.currentPlayBox.level.ToString());
        }
        else if (Master.currentPlayBox.isMission)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID + "_Replay");
        }
        else if (Master.currentPlayBox.isChallenge)
        {
            RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID + "_Replay");
        }
        else if (Master.currentPlayBox.isFlightSimulator)
        {
            RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionReplay", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
        }

        MenuMaster.instance.LoadView("Replay");
    }

    void Update()
    {
        if (Input.GetButtonUp("KeyRestart"))
        {
            Restart();
        }
        // The pause key triggers Next only while the button is enabled, so it can't move past the
        // last level.
        if (nextButton.isEnabled && Input.GetButtonUp("KeyPause"))
        {
            Next();
        }
    }
}
