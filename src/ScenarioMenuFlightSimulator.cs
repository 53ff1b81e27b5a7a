/*
 * Free-flight scenario panel. On enable it fades straight in and fills three buttons from global
 * state: the flight plan's airports, the aircraft with its failure setting, and the weather mode.
 * Start buttons launch a flight type when the product is usable and otherwise go to Shop. The
 * other click handlers switch views, and DamageLevelClick cycles a stored damage level.
 */
using System;

using UnityEngine;

#pragma warning disable // disable all warnings!

public class ScenarioMenuFlightSimulator : ScenarioMenu {
	
	public GameObject buttonAirport;
	public GameObject buttonAircraft;
	public GameObject buttonMeteo;
	
	public GameObject[] startsButtons;
	
	public Color[] damageLevelColors;
	
	/// <summary>
	/// Chosen randomly in each initInterface and passed to PlayBox.GetFlightSimulator at start.
	/// </summary>
	private bool reverseRunway;
	
	private string formatAirport(RW_Airport airport){
		
		// Produces "[b]Name[/b]  Ident, City, Country"; the identifier is argument 3 but appears
		// second.
		return string.Format("[b]{0}[/b]  {3}, {1}, {2}", airport.Name, airport.City, airport.Country, airport.Ident);
		
	}
	
	protected override void initInterface(){
		
		buttonAirport.transform.Find("StartDescription").GetComponent<UILabel>().text  = formatAirport(RW_Main.getAirport(RW_Main.FlightPlan.Points[0].Ident));
		
		string endDescrption = string.Empty;
		
		// A single-point plan has no destination, so the end label is left empty.
		if(RW_Main.FlightPlan.Points.Count > 1){
			endDescrption = formatAirport(RW_Main.getAirport(RW_Main.FlightPlan.Points[RW_Main.FlightPlan.Points.Count-1].Ident));			
		}
		
		buttonAirport.transform.Find("EndDescription").GetComponent<UILabel>().text  = endDescrption;
		
		buttonAircraft.transform.Find("AircraftDescription").GetComponent<UILabel>().text = AircraftsData.Aircraft[Master.Aircraft].Title;
		buttonAircraft.transform.Find("AircraftIcon").GetComponent<UISprite>().spriteName = AircraftsData.Aircraft[Master.Aircraft].icon;
		refreshDamageGraphics();
		
		// Range(0, 100) returns 0 to 99, so values 51 to 99 (49 of 100) reverse the runway.
		reverseRunway = UnityEngine.Random.Range(0, 100) > 50;
		
		string meteoDescription = "day";
		string spriteMeteo = string.Empty;
		
		// The mode is re-read on each build; any value other than "random" or "settings" is shown
		// as real weather.
		Master.WeatherEngine = PlayerPrefs.GetString("weatherengine", "random");
		
		if(Master.WeatherEngine == "random"){
			meteoDescription = Localization.Get("RANDOM");
			spriteMeteo = "icon_meteo_random";
		}else if(Master.WeatherEngine == "settings"){
			RW_Weather settingMeteo = RW_Weather.GetFromSettings();
			
			Debug.Log("METEO SETTING CONDITION " + settingMeteo);
			
			meteoDescription = settingMeteo.getMeteoDescription() + "\n\n" + string.Format(Localization.Get("meteo_wind"), (int)settingMeteo.Wind);
			spriteMeteo = settingMeteo.getMeteoIcon();
		}else{
			spriteMeteo = "icon_meteo_real";
			meteoDescription = Localization.Get("REAL");
		}
		
		buttonMeteo.transform.Find("Description").GetComponent<UILabel>().text = meteoDescription;
		
		buttonMeteo.transform.Find("icon").GetComponent<UISprite>().spriteName = spriteMeteo;
		
		// Always true here, so every start button is enabled and its lock sprite hidden.
		bool startButtonActive = true;
		
		foreach(GameObject startButton in startsButtons){
			startButton.GetComponent<UIButton>().isEnabled = startButtonActive;
			startButton.transform.Find("lock").GetComponent<UISprite>().alpha = startButtonActive?0:1;
		}
			   
		base.initInterface();
		
	}
	
	/// <summary>
	/// Reads rappresentativeSI without checking ProductID, so refreshPurchaseState must already
	/// have cached it.
	/// </summary>
	protected override string getInfoText(){
		
		
		if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.NO_PURCHASED_NEED_APPLICATION_UPDATE){
			return Localization.Get("STORE_no_purchased_app_need_update");
		}else if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE){
			return Localization.Get("STORE_purchased_product_need_update");
		}else if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE){
			return Localization.Get("STORE_purchased_app_need_update");
		}
		
		
		string returned = "info_scenariosimulator";
		if(!ProductScenarioInformations.isProductPurchased(ProductID)){
			
			returned += "_locked";
			
		}
		
		return Localization.Get(returned);
		
	}
	
	/// <summary>
	/// Skips the Out half: alpha starts at 0 in the In state and the interface is built now, so
	/// Update only fades in and then types the info text.
	/// </summary>
	void OnEnable(){
		
		infoLabel.text = string.Empty;
		ButtonsPanel.alpha = 0;
		animationState = AnimationState.In;
		startTime = Time.time;
		
		initInterface();
		
		menuViewWithScenarios.btnNext.selectOnDown = buttonMeteo.GetComponent<UIButtonKeys>();
		menuViewWithScenarios.btnPrev.selectOnDown = buttonAirport.GetComponent<UIButtonKeys>();
		
		menuViewWithScenarios.btnHome.selectOnUp = startsButtons[0].GetComponent<UIButtonKeys>();
		
	}
	
	public void startTakeOff(){
		
		if(purchasedAndUsable){
			StartFlightSimulator(FlightSimulator.FlightSimulatorType.TakeOff);
		}else{
			Shop();
		}
		
	}
	
	public void startLand(){
		
		if(purchasedAndUsable){
			StartFlightSimulator(FlightSimulator.FlightSimulatorType.Land);
		}else{
			Shop();
		}
		
	}
	
	public void startFastLand(){
		
		if(purchasedAndUsable){
			StartFlightSimulator(FlightSimulator.FlightSimulatorType.FastLand);
		}else{
			Shop();
		}
		
	}
	
	
	/// <summary>
	/// Sets the global Master state the level reads, then shows the loading object and sends it
	/// FadeIn.
	/// </summary>
	private void StartFlightSimulator(FlightSimulator.FlightSimulatorType type){
		
		Debug.Log("Cliccked ON:" + gameObject.name);
		
		Master.currentPlayBox = PlayBox.GetFlightSimulator(type, reverseRunway);
		Master.AutoStartNext = false;
		Master.SelectedSceneName = "level1";
		Master.ActiveMenu = "FlightSimulator";
		MenuMaster.instance.Loading.SetActive(true);
		MenuMaster.instance.Loading.SendMessage("FadeIn");
		
	}
	
	public void MapClick(){
		Master.requestAutoSetMap = true;
		MenuMaster.instance.LoadView("World");
	}
	
	public void MeteoClick(){
		MenuMaster.instance.LoadView("Meteo");
	}
	
	public void AircraftClick(){
		
		RAnalytics.DesignEvents("FLIGHTSIM", "Info", "View", Master.Aircraft, null);
		
		Master.ShowedAircraft = Master.Aircraft;
		MenuViewAircraft.fromFreeFlight = true;
		MenuMaster.instance.LoadView("Aircraft");
	}
	
	public void DamageLevelClick(){
		
		int damageLevel = PlayerPrefs.GetInt("AircraftSetup_Damage" + Master.Aircraft, 0);
		
		// Cycles 0, 1, 2, 3, then back to 0, stored under a key per aircraft.
		damageLevel = (damageLevel + 1) % 4;
		
		PlayerPrefs.SetInt("AircraftSetup_Damage" + Master.Aircraft, damageLevel);
		
		refreshDamageGraphics();
		
	}
	
	/// <summary>
	/// Master.FlightSimulatorFailureProbability serves both as a localization key suffix and as an
	/// index, so damageLevelColors needs an entry for each value it takes.
	/// </summary>
	private void refreshDamageGraphics(){
		
		buttonAircraft.transform.Find("FailureDescription").GetComponent<UILabel>().text = Localization.Get("FAILUREPROB" + Master.FlightSimulatorFailureProbability);
		
		buttonAircraft.transform.Find("FailureIcon").GetComponent<UIWidget>().color = damageLevelColors[Master.FlightSimulatorFailureProbability];
		
	}
	
}
