/*
 * Main menu screen. Awake shows the pro button set and wires controller navigation between
 * Prev/Next and the pro campaign and stat buttons. InitView fills in the pilot name, total flight
 * time and rank sprites from saved data. The buttons switch views through MenuMaster, first
 * setting static fields such as SourceMenu, ProductID and TargetPanel on the destination view.
 * FastLand shows the advice view or starts a game, depending on progress. Escape opens the Exit
 * view.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class MenuViewHome : MenuView
{
	public UILabel LblPilotName;
	public UILabel LblFlightHour;
	public UISprite grado;
	public UISprite star;
	public UILabelWriter gradoLabel;
	
	public Transform liteButtons;
	public Transform proButtons;
	
	public GameObject liteFirstController;
	public GameObject proFirstController;
	
	public UIButtonKeysE PrevButton;
	public UIButtonKeysE NextButton;
	
	public UIButtonKeysE liteCampaignButton;
	public UIButtonKeysE liteStatButton;
	
	public UIButtonKeysE proCampaignButton;
	public UIButtonKeysE proStatButton;
	
	/// <summary>
	/// The lite layout is hidden here whatever LiteVersion says, so focus and navigation use the
	/// pro buttons only.
	/// </summary>
	void Awake()
	{
		liteButtons.gameObject.SetActive(false);
		proButtons.gameObject.SetActive(true);
		
		FirstControlFocus = proFirstController;
		
		// Down from Prev goes to the stat button and up from it returns; Next and the campaign
		// button are linked the same way.
		PrevButton.selectOnDown = proStatButton;
		
		proCampaignButton.selectOnUp = NextButton;
		proStatButton.selectOnUp = PrevButton;
		
		NextButton.selectOnDown = proCampaignButton;
	}
	
	public override void InitView()
	{
		iAD.HideBannerIfNeeded();
	
		base.InitView();
		
		LblPilotName.text = Master.Username;
		// Saved as float seconds and truncated; 7384 s gives 2 hours and (7384 - 7200) / 60 = 3
		// minutes, shown as "02:03".
		int seconds=(int)PlayerPrefs.GetFloat("flighttime",0);
		int hours=seconds/3600;
		int min=(seconds-(hours*3600))/60;
		LblFlightHour.text=string.Format(Master.AppCulture,"{0:00}:{1:00}",hours,min);
		
		UserStat userStat = Master.getUserStat();
		
		gradoLabel.setText( userStat.title,true);
		
		// The rank sprite comes from the completed-scenario count, so 3 gives "grado_3_0"; the
		// star shows only with stars, and 2 stars give "grado_0_2".
		grado.spriteName = string.Format("grado_{0}_0",userStat.scenariosCompleted);
		
		star.gameObject.SetActive( userStat.starsAcquired > 0 );
		
		if(userStat.starsAcquired > 0)
			star.spriteName = string.Format("grado_0_{0}",userStat.starsAcquired);
	}
	
	
	public void FastLand ()
	{
		RAnalytics.DesignEvents("LANDNOW", "View");
		
		int completed = 0;
		List<MissionSummary> missions = MissionSummary.getMissions(0);
		
		// Counts successful missions in group 0; with fewer than 3, the advice view opens instead
		// of the game.
		completed = missions.Where( a => a.success == true).Count();		
		
		if(completed < 3)
		{
	        Debug.Log("Fast Land - Consiglio");
			MenuMaster.instance.LoadView("ConsiglioAtterraOra");
		}
		else
		{
			// ActiveMenu "Home" makes MenuMasterMenu.Start reopen Home when the menu scene loads
			// again.
			int level=PlayerPrefs.GetInt("fastland_selectedlevel",0);
			
			Master.currentPlayBox=PlayBox.GetFastLand(level);
			
			Master.AutoStartNext=false;
            Master.SelectedSceneName="level1";
            Master.ActiveMenu="Home";
			
			
			MenuMaster.instance.Loading.SetActive(true);
			MenuMaster.instance.Loading.SendMessage("FadeIn");
		}
	}
	
	public void Campaign()
	{
		RAnalytics.DesignEvents("CAREER", "View");
		
		MenuMaster.instance.LoadView("Campaign");
	}
	
	public void FlightSimulator()
	{
		RAnalytics.DesignEvents("FLIGHTSIM", "View");
		
		MenuMaster.instance.LoadView("FlightSimulator");
	}
	
	public void Settings()
	{
		// LastSettings picks the tab Settings opens on: "Controls" here, "Profile" from Stats.
		PlayerPrefs.SetString ("LastSettings", "Controls");
		MenuMaster.instance.LoadView("Settings");
	}
	
	public void Stats()
	{
		RAnalytics.DesignEvents ("SETTINGS", "FromName");
		
		PlayerPrefs.SetString("LastSettings", "Profile");
		MenuMaster.instance.LoadView("Settings");
	}
	
	public void Shop()
	{
		// SourceMenu records the current view's name, and TargetPanel 1 picks the shop panel.
		MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
		MenuViewShopAndMore.ProductID = 0;
		MenuViewShopAndMore.TargetPanel = 1;
		
		MenuMaster.instance.LoadView("ShopAndMore");
	}
	
	public void Moregames()
	{
		if(MenuMaster.instance.ActiveMenuView == null)
			return;
		
		// Lite builds open ShopAndMore on panel 2, and pro builds open the separate More view.
		if(Master.LiteVersion)
		{
			MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewShopAndMore.ProductID = 0;
			MenuViewShopAndMore.TargetPanel = 2;
		
			MenuMaster.instance.LoadView("ShopAndMore");
		}else{
			
			MenuViewMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewMore.ProductID = 0;
			
			MenuMaster.instance.LoadView("More");
		}
	}
	
	public void Aircraft()
	{
		RAnalytics.DesignEvents("MAINMENU", "Info", "View", Master.ShowedAircraft);
		MenuViewAircraft.fromFreeFlight = false;
		MenuMaster.instance.LoadView("Aircraft");
	}
	
	public void AircraftViewOrBy()
	{
		// A purchased aircraft opens its view, an unpurchased one in lite opens the shop on its
		// product, and an unpurchased one in pro does nothing.
		if(AircraftsData.isAircraftPurchased(Master.ShowedAircraft))
		{
			MenuViewAircraft.fromFreeFlight = false;
			MenuMaster.instance.LoadView("Aircraft");
		}
		else if(Master.LiteVersion)
		{
			RAnalytics.DesignEvents("MAINMENU", "UnlockNow", Master.ShowedAircraft);
			MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewShopAndMore.ProductID = AircraftsData.Aircraft[Master.ShowedAircraft].productId;
			MenuViewShopAndMore.TargetPanel = 1;
		
			MenuMaster.instance.LoadView("ShopAndMore");
		}
	}
	
	public void Home()
	{
		MenuMaster.instance.LoadView("Home");
	}
	
	/// <summary>
	/// Escape opens the Exit view, the same as Quit.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			MenuMaster.instance.LoadView("Exit");
		}
		
	}
	
	public void Quit()
	{
		MenuMaster.instance.LoadView("Exit");
	}
}
