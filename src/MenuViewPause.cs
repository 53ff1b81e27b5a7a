/*
 * Pause view. InitView fills the map, weather and info boxes from Master.currentPlayBox, taking
 * the first of its mission, challenge, fast-land or flight-simulator flags that is set, with
 * animation off. Each button logs an analytics event tagged with the play ID, then resumes input,
 * ends the level, or reloads a scene. Restart and Home first add the level's flight time to the
 * saved total and show the Loading view. Update maps the restart and pause keys to Restart and
 * Resume.
 */
using UnityEngine;

public class MenuViewPause : MenuView {

    public UITexture Background;

	public MenuMapManager menuMapManager;
	public MenuWeatherManager menuWeatherManager;

	public GameObject challengerInfoBox;
	public GameObject missionInfoBox;
	
	
	public ChallengerResultManager challengerResultManager;
	
	public UILabelWriter challengerTitle;
	public UILabelWriter challengerText;

    public GameObject ButtonsStandAlone;
    public GameObject ButtonsMobile;

    public override void InitView()
	{
		base.InitView();
        
		if (Master.currentPlayBox.isMission)
		{
			initFromMission(Master.currentPlayBox.levelTitle, Master.currentPlayBox.mission, false);
		}
		else if (Master.currentPlayBox.isChallenge)
		{
			initFromChallenger(Master.currentPlayBox.levelTitle, Master.currentPlayBox.challenge, false);
		}
		else if (Master.currentPlayBox.isFastLand)
		{
			initFromFastLand(Master.currentPlayBox.levelTitle, Master.currentPlayBox.fastland, false);
		}
		else if (Master.currentPlayBox.isFlightSimulator)
		{
			initFromFlightSimulator(Master.currentPlayBox.levelTitle, Master.currentPlayBox.flightSimulator, false);
		}
	}

    /// <summary>
    /// Each time the view is enabled, the mobile button set is shown and the standalone set is
    /// hidden.
    /// </summary>
    protected override void OnEnable()
    {
        
            ButtonsStandAlone.SetActive(false);
            ButtonsMobile.SetActive(true);
        
        
    }

	/// <summary>
	/// Each initFrom method points the map at the play box's airport, shows one of the two info
	/// boxes and hides the other, and passes the animated flag to every widget it updates.
	/// </summary>
	public void initFromChallenger(string scenario, ChallengerBase challenger, bool animated)
	{
		menuMapManager.initFromAirport(scenario, challenger.airport, animated);
		
		challengerInfoBox.SetActive(true);
		missionInfoBox.SetActive(false);
		
		// Title and description are localization keys built from the challenger type appended to a
		// fixed prefix.
		challengerText.setText(Localization.Get("CHALLENGER_DESCR_" + challenger.challengerType), animated);
		
		challengerTitle.setText(Localization.Get("CHALLENGER_TITLE_" + challenger.challengerType), animated);

		challengerResultManager.initFromChallenger(challenger, animated);
		
		
		menuWeatherManager.initFromChallenger(challenger, animated);
	}

	public void initFromMission(string scenario, MissionSummary mission, bool animated)
	{
		menuMapManager.initFromAirport(scenario, mission.airport, animated);
		
		challengerInfoBox.SetActive(false);
		missionInfoBox.SetActive(true);
		
		menuWeatherManager.initFromMission(mission, animated);
	}

	public void initFromFastLand(string scenario, FastLand fastLand, bool animated)
	{
		// Fast land passes null as the scenario to the map, where the other modes pass the level
		// title.
		menuMapManager.initFromAirport(null, fastLand.airport, animated);
		
		challengerInfoBox.SetActive(false);
		missionInfoBox.SetActive(true);
		
		menuWeatherManager.initFromFastLand(fastLand, animated);
	}
	
	public void initFromFlightSimulator(string scenario, FlightSimulator flightSimulator, bool animated)
	{
		menuMapManager.initFromAirport(scenario, flightSimulator.airport, animated);
		
		challengerInfoBox.SetActive(false);
		missionInfoBox.SetActive(true);
		
		menuWeatherManager.initFromFlightSimulator(flightSimulator, animated);
	}
	

    void endblur()
    {
        // Stores the pause background texture on Master as the loading image.
        Master.LoadingTexture = Background.mainTexture;
    }

    public void Resume()
    {
        // Resume changes no time scale or pause flag here; it only logs and calls SetResumed on
        // the active input manager.
        RAnalytics.DesignEvents("GAMEPAUSE", "Pause", "Resume", Master.currentPlayBox.PlayID + "_Resume", null);
        InputManager.ActiveInputManager.SetResumed();
	}
	public void Map()
    {
	}
	
	public void Exit()
	{
        RAnalytics.DesignEvents("GAMEPAUSE", "Pause", "Exit", Master.currentPlayBox.PlayID + "_Exit", null);
        // Clears the pause flag, time scale and audio pause before GameOver, so the game-over flow
        // runs at normal speed with sound.
        Master.Paused = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
        Level.ActiveLevel.GameOver();
	}
	
	public void Restart()
	{
        RAnalytics.DesignEvents("GAMEPAUSE", "Pause", "Restart", Master.currentPlayBox.PlayID + "_Restart", null);
        // Adds this level's flight time to the saved running total before the scene is left.
        PlayerPrefs.SetFloat("flighttime", PlayerPrefs.GetFloat("flighttime", 0) + Level.ActiveLevel.FlightTime);
        InputManager.ActiveInputManager.SetCalibration();
		// The Loading view is shown at once, then time and audio are restored before the current
		// scene reloads.
		MenuMaster.instance.LoadViewImmediate("Loading");
        Time.timeScale = 1;
        AudioListener.pause = false;
        MenuMaster.PlaySceneLevel(Application.loadedLevelName);
	}

    public void Calibrate()
    {
        RAnalytics.DesignEvents("GAMEPAUSE", "Pause", "Calibrate", Master.currentPlayBox.PlayID + "_Calibrate", null);
        InputManager.ActiveInputManager.SetCalibration();
        // Runs Resume after calibrating, so a Resume event is logged as well as the Calibrate one.
        Resume();
    }

    public void Home()
    {
        RAnalytics.DesignEvents("GAMEPAUSE", "Pause", "Exit", Master.currentPlayBox.PlayID + "_Exit", null);
        PlayerPrefs.SetFloat("flighttime", PlayerPrefs.GetFloat("flighttime", 0) + Level.ActiveLevel.FlightTime);
       
        MenuMaster.instance.LoadViewImmediate("Loading");
        Time.timeScale = 1;
        AudioListener.pause = false;
        MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
    }

    void Update()
    {
        // Both keys are checked every frame the view is active. Releasing both in one frame runs
        // Restart and then Resume.
        if (Input.GetButtonUp("KeyRestart")) Restart();
        if (Input.GetButtonUp("KeyPause")) Resume();
        
    }
	
}
