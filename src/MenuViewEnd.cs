/*
 * Failure result screen. InitView loads a banner, may show an interstitial after a skip, sends the
 * failure analytics once, and fills the title and result panels by play type. Home, Restart and
 * Replay each log a button event for the current play type. Home and Restart then show an
 * interstitial whose callback reloads the main menu or the current scene, while Replay switches to
 * the Replay view in place. The KeyRestart button calls Restart.
 */
using UnityEngine;

public class MenuViewEnd : MenuView
{
	public UILabel title;
	public UILabelWriter debrifing;
	public UILabel resultTitle;
	public GameObject MissionChallengResultBox;
	public FastLandResultManager fastLandResultManager;
	
	/// <summary>
	/// Per-instance flag, so reopening the view, for example after Replay, does not send the
	/// failure events again.
	/// </summary>
	bool analitycsSended = false;

	/// <summary>
	/// Limits the skip interstitial to the first InitView of this instance.
	/// </summary>
	bool firstTime = true;
	
	public override void InitView()
	{
		
		iAD.LoadBannerIfNeeded("banner_game_end_fail");
		
		if( Level.ActiveLevel.skipPressed && firstTime)
		{
			iAD.StaticShowInterstitial("game_legacy");
			firstTime = false;
		}
	
		base.InitView ();
		// Resets the time scale so the screen runs at normal speed even if accelerated time was
		// on.
		Time.timeScale = 1f;
		
		// The wreck's rigid body is switched off only when the global quality level is below 2.
		if(QualitySet.GlobalLevel<2)
		{
			Level.ActiveLevel.ActiveAircraft.goModelDestroyed.GetComponent<AircraftBrokeManager>().OffRigidBody();
		}
		
		if(!analitycsSended)
		{
			// At most one branch matches; a play box of none of these types sends nothing, but the
			// flag is still set.
			if(Master.currentPlayBox.isFastLand)
			{
				RAnalytics.DesignEvents("LANDNOW", "Results", "TotalResults");
				RAnalytics.DesignEvents("LANDNOW", "Results", "MissionFail", Master.Aircraft, Master.currentPlayBox.level.ToString());
				Fabric.Answers.Answers.LogLevelEnd("LANDNOW");
			}else if(Master.currentPlayBox.isMission || Master.currentPlayBox.isChallenge)
			{
				RAnalytics.DesignEvents("CAREER", "Results", "TotalResults");
				RAnalytics.DesignEvents("CAREER", "Results", "MissionFail", Master.currentPlayBox.PlayID+"_Fail");
				Fabric.Answers.Answers.LogLevelEnd("CAREER");
			}else if(Master.currentPlayBox.isFlightSimulator)
			{
				RAnalytics.DesignEvents("FLIGHTSIM", "Results", "TotalResults");
				RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionFail", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
				Fabric.Answers.Answers.LogLevelEnd("FLIGHTSIM");
			}
			analitycsSended = true;
		}
		
		title.text=Master.currentPlayBox.Title;
		
		// Fast land uses its own result manager; missions and challenges share the other box and
		// the debriefing text.
		if(Master.currentPlayBox.isFastLand)
		{
			resultTitle.text = Localization.Get("fastland_result_fail_title");
			
			fastLandResultManager.gameObject.SetActive(true);
			
			MissionChallengResultBox.SetActive(false);
			
			fastLandResultManager.InitForFailLanding();
		}
		else
		{
			fastLandResultManager.gameObject.SetActive(false);
			
			MissionChallengResultBox.SetActive(true);
			
			if(Master.currentPlayBox.isChallenge){
				
				resultTitle.text = Localization.Get("challenge_result_fail_title");
			}
			else{
				resultTitle.text = Localization.Get("mission_result_fail");
			}
			
			debrifing.setText(Level.ActiveLevel.EndMessage,true);
		}
	}
	
	public void Home()
	{
		if(Master.currentPlayBox.isFastLand)
		{
			RAnalytics.DesignEvents("LANDNOW", "Results", "MissionMenu", Master.Aircraft, Master.currentPlayBox.level.ToString());
		}else if(Master.currentPlayBox.isMission)
		{
			RAnalytics.DesignEvents("CAREER", "Results", "MissionMenu", Master.currentPlayBox.PlayID+"_Menu");
		}else if(Master.currentPlayBox.isChallenge)
		{
			RAnalytics.DesignEvents("CAREER", "Results", "MissionMenu", Master.currentPlayBox.PlayID+"_Menu");
		}else if(Master.currentPlayBox.isFlightSimulator)
		{
			RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionMenu", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
		}

		// The scene change is left to actionHome, passed as the callback of the interstitial
		// helper.
		iAD.StaticShowInterstitialAndCall("game_end", actionHome);
	}
	
	public void Restart()
	{
		if(Master.currentPlayBox.isFastLand)
		{
			RAnalytics.DesignEvents("LANDNOW", "Results", "MissionRetry", Master.Aircraft, Master.currentPlayBox.level.ToString());
		}else if(Master.currentPlayBox.isMission)
		{
			// Missions and challenges log the same retry event, with an extra "-1_Retry" argument.
			RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID+"_Retry", "-1_Retry");
		}else if(Master.currentPlayBox.isChallenge)
		{
			RAnalytics.DesignEvents("CAREER", "Results", "MissionRetry", Master.currentPlayBox.PlayID+"_Retry", "-1_Retry");
		}else if(Master.currentPlayBox.isFlightSimulator)
		{
			RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionRetry", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
		}
		
		iAD.ShowEndOrStartInterstitialAndCall(actionRestart);
	}
	
	public void Replay()
	{
		if(Master.currentPlayBox.isFastLand)
		{
			RAnalytics.DesignEvents("LANDNOW", "Results", "MissionReplay", Master.Aircraft, Master.currentPlayBox.level.ToString());
		}else if(Master.currentPlayBox.isMission)
		{
			RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID+"_Replay");
		}else if(Master.currentPlayBox.isChallenge)
		{
			RAnalytics.DesignEvents("CAREER", "Results", "MissionReplay", Master.currentPlayBox.PlayID+"_Replay");
		}else if(Master.currentPlayBox.isFlightSimulator)
		{
			RAnalytics.DesignEvents("FLIGHTSIM", "Results", "MissionReplay", Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
		}
		// Replay stays in the same scene and only switches views.
		MenuMaster.instance.LoadView("Replay");
	}
	
	void Update()
	{
		if(Input.GetButtonUp("KeyRestart"))
		{
			Restart();
		}
	}
	
	void actionHome()
	{
		// Restores the time scale before leaving for the main menu scene.
		Time.timeScale=1f;
		MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
	}
	
	void actionRestart()
	{
		// Input is recalibrated before the current scene is reloaded by name.
		InputManager.ActiveInputManager.SetCalibration();
        Time.timeScale=1;
		MenuMaster.PlaySceneLevel(Application.loadedLevelName);
	}
	
	
}
