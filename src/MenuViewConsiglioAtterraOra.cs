/*
 * Advice screen that Home opens for fast land before three missions are completed. It offers the
 * training scenario in Campaign, starting fast land anyway, or going back Home, which Escape also
 * does.
 */
using UnityEngine;

public class MenuViewConsiglioAtterraOra : MenuView
{
	
	public void Addestramento()
	{
		Master.CampaignScenario = "FirstFlight";
		PlayerPrefs.SetInt("FirstFlight_tabSelected", 0);
		MenuMaster.instance.LoadView("Campaign");
	}
	
	public void StartFastLand ()
	{
		// The saved level defaults to 0; the setup matches MenuViewHome.FastLand, ending with the
		// Loading object fading in.
		int level=PlayerPrefs.GetInt("fastland_selectedlevel",0);
		
		Master.currentPlayBox=PlayBox.GetFastLand(level);
		Master.AutoStartNext=false;
		Master.SelectedSceneName="level1";
		Master.ActiveMenu="Home";
		MenuMaster.instance.Loading.SetActive(true);
		MenuMaster.instance.Loading.SendMessage("FadeIn");
	}
	
	public void Home()
	{
		MenuMaster.instance.LoadView("Home");
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Home();
		}
	}
}
