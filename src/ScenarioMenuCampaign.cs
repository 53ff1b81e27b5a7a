/*
 * Campaign scenario panel whose tabs choose between missions and groups of six challengers,
 * rebuilding the playbox buttons for the chosen group. The selected tab is kept in PlayerPrefs per
 * ScenarioID and restored on enable without animation. Tab clicks go through the base fade, which
 * calls initInterface mid-fade and then types tab-specific info text. Challenger tabs unlock on
 * mission successes or stars earned in the previous group. The panel can also auto-start the next
 * playbox.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Linq;

#pragma warning disable // disable all warnings!

public class ScenarioMenuCampaign : ScenarioMenu {
	
	/// <summary>
	/// When true, tab 0 holds missions and challenger groups shift one tab to the right.
	/// </summary>
	public bool thisScenarioHasMissions = true;
	
	public GameObject[] Buttons;
	
	public UIWidget[] tabs;
	
	private PlayBoxManager[] playboxs;
	
	/// <summary>
	/// The "tabOn" child of each tab, parallel to tabs; only the selected tab's is active.
	/// </summary>
	private UIWidget[] tabsOns;
	
	/// <summary>
	/// Also serves as the typing message id, so text still typing for a previous tab stops once
	/// this changes.
	/// </summary>
	private int currentTabSelected = -1;
	
	private bool isMission;
	/// <summary>
	/// Index of the first challenger shown: tab*6, minus 6 when missions take tab 0. For example,
	/// tab 2 gives 6 with missions (challengers 6 to 11) and 12 without.
	/// </summary>
	private int baseChallenger;
	
	private int missionSuccessCount;
	
	/// <summary>
	/// Child lookups fill tabsOns and playboxs before base.Awake, which clears the info label and
	/// hides the panel.
	/// </summary>
	protected override void Awake(){
		
		tabsOns = new UIWidget[tabs.Length];
		
		for(int i = 0 ; i < tabs.Length ; i++){
			
			tabsOns[i] = tabs[i].transform.Find("tabOn").GetComponent<UIWidget>();
			
		}
		
		playboxs = new PlayBoxManager[Buttons.Length];
		
		for(int i = 0 ; i < Buttons.Length ; i++){
			
			playboxs[i] = Buttons[i].GetComponent<PlayBoxManager>();
			
		}
		
		base.Awake();
		
	}
	
	
	private int Level{
		get{
			return ProductScenarioInformations.GetLevelOfScenarioId(ScenarioID);
		}
	}
	
	void OnEnable(){
		
		// Number of successful missions for this level, read by isLevelLocked and getInfoText.
		missionSuccessCount = MissionSummary.getMissions(Level).Where(a => a.success == true).Count();
		
		// The stored tab is clamped to 0 to 5 and applied without animation, so the panel appears
		// already built.
		selectTab(Mathf.Clamp(PlayerPrefs.GetInt(ScenarioID + "_tabSelected", 0), 0, 5), true);
		
		menuViewWithScenarios.btnNext.selectOnDown = tabs[tabs.Length-1].GetComponent<UIButtonKeys>();
		menuViewWithScenarios.btnPrev.selectOnDown = tabs[0].GetComponent<UIButtonKeys>();
		// Buttons must have at least four entries, since home's up-navigation targets Buttons[3].
		menuViewWithScenarios.btnHome.selectOnUp = Buttons[3].GetComponent<UIButtonKeys>();
		
	}
	
	void OnDisable(){
		StopCoroutine("animateText");
		infoLabel.text = string.Empty;
	}
	
	public void selectTab(int tab){
		selectTab(tab, false);
	}
	
	public void selectTab(int tab, bool withoutAnimation){
		
		// Updated first so canContinueWriteInfoText rejects text still typing for the old tab.
		currentTabSelected = tab;
			
		PlayerPrefs.SetInt(ScenarioID+"_tabSelected", tab);
		
		for(int i = 0 ; i < tabs.Length ; i++){
			
			// The selected tab's button is disabled so it cannot be chosen again; all others are
			// enabled.
			tabs[i].GetComponent<UIButton>().isEnabled = i!=tab;
			
			tabsOns[i].gameObject.SetActive(i==tab);
			
		}
		
		isMission = thisScenarioHasMissions && tab == 0;
		
		baseChallenger = tab * 6;
		
		if(thisScenarioHasMissions && tab!=0) baseChallenger -= 6;
		
		// Must follow the isMission and baseChallenger assignments, because isLevelLocked reads
		// both.
		levelLocked = isLevelLocked();
		
		// Without animation, the interface is built at once at full alpha instead of waiting for
		// Update's fade.
		if(withoutAnimation){
			
			updateInfoText();
			
			StopCoroutine("animateText");
			
			initInterface();
			ButtonsPanel.alpha = 1;
			
			// The auto start runs only in the scenario the result screen named, and only if the
			// next playbox is unlocked. Otherwise the flag is cleared so it doesn't fire later.
			if(Master.AutoStartNext && ScenarioID == Master.CampaignScenario){
				if(!playboxs[Master.currentPlayBox.nextButtonIndex].locked){
					StartCoroutine(AutoStart());
				}else{
					Master.AutoStartNext = false;
				}
			}
			
		}else{
			animationState = AnimationState.Out;
			startTime = Time.time;
		}
		
	}
	
	/// <summary>
	/// After 0.25 s, makes the next playbox current, clears the flag so it fires only once, and
	/// fades into the level scene.
	/// </summary>
	private IEnumerator AutoStart(){
		
		yield return new WaitForSeconds(0.25f);
		
		Master.currentPlayBox = playboxs[Master.currentPlayBox.nextButtonIndex].playBox;
		
		Master.AutoStartNext = false;
		Master.SelectedSceneName = "level1";
		Master.ActiveMenu = "Campaign";
		MenuMaster.instance.Loading.SetActive(true);
		MenuMaster.instance.Loading.SendMessage("FadeIn");
		
	}
	
	/// <summary>
	/// Lock rules in order: an unusable product locks, UnlockAll unlocks, and the mission tab is
	/// otherwise open. The first challenger group needs three successful missions when missions
	/// exist. Later groups need at least 6 stars over the previous six challengers; for example,
	/// baseChallenger 12 checks challengers 6 to 11.
	/// </summary>
	protected override bool isLevelLocked(){
		
		if(!purchasedAndUsable) return true;
		if(Master.UnlockAll) return false;
		
		if(!isMission){
			
			// sblocco base challengers
			
			if(baseChallenger == 0){
				
				// primo tab di challengers
				
				if(thisScenarioHasMissions && missionSuccessCount < 3) return true;
				
			}else{
				
				// altri tab di challengers
				
				if(ChallengerBase.getSumOfStarsOf(ChallengerBase.getChallengers(Level).Where(a => a.index >= (baseChallenger-6) && a.index < baseChallenger)) < 6) return true;
				
			}
			
		}
		
		return false;
		
	}
	
	/// <summary>
	/// For paid products, update-needed or restore-needed store states take precedence. Otherwise a
	/// localization key is built from "info_" plus the state. Tab 2 with missions and tab 1 without
	/// both yield "challenge2", matching baseChallenger 6 in each layout.
	/// </summary>
	protected override string getInfoText(){
		
		if(ProductID>0){
			if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.NO_PURCHASED_NEED_APPLICATION_UPDATE){
				return Localization.Get("STORE_no_purchased_app_need_update");
			}else if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE){
				return Localization.Get("STORE_purchased_product_need_update");
			}else if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE){
				return Localization.Get("STORE_purchased_app_need_update");
			}
		}
		
		
		string returned = "info_";
		
		if(!ProductScenarioInformations.isProductPurchased(ProductID)){
			
			returned += "locked";
			
		}else if(isMission){
			
			returned += "mission";
			
			if(missionSuccessCount == 6){
				returned += "_completed";
			}
			
		}else{
			
			if(thisScenarioHasMissions){
				
				returned += "challenge" + currentTabSelected.ToString();
				
			}else{
				
				returned += "challenge" + (currentTabSelected+1).ToString();
				
			}
			
			if(levelLocked){
				
				returned += "_locked";
				
			}else{
				// Stars over the current six challengers: below 6 gives _base, exactly 18 (6*3)
				// gives _all, anything else gives _medium.
				int starsInLevel = ChallengerBase.getSumOfStarsOf(ChallengerBase.getChallengers(Level).Where(a => a.index >= (baseChallenger) && a.index < baseChallenger + 6));
				if(starsInLevel < 6){
					returned += "_base";
				}else if(starsInLevel == 6 * 3){
					returned += "_all";
				}else{
					returned += "_medium";
				}
				
			}
			
		}
		
		if(returned.Equals("info_challenge1_locked")){
			returned = "info_challenge1_locked_new";
		}
		
		return Localization.Get(returned);
		
	}
	
	protected override int getInfoTextMessageId(){
		return currentTabSelected;
	}
	
	/// <summary>
	/// Typing continues only while the tab it started for is still selected.
	/// </summary>
	protected override bool canContinueWriteInfoText(int messageId){
		
		return messageId == currentTabSelected;
		
	}
	
	/// <summary>
	/// Order matters: the lock for index i reads playboxs[i-1].playBox, which the previous
	/// iteration has already replaced with this tab's data. A mission after the first stays locked
	/// until the mission before it succeeds, unless UnlockAll is set.
	/// </summary>
	protected override void initInterface(){
		
		for(int i = 0 ; i < Buttons.Length ; i++){
			
			playboxs[i].locked = levelLocked || ((isMission && i>0) && !playboxs[i-1].playBox.mission.success && !Master.UnlockAll);
			
			if(isMission){
				
				playboxs[i].playBox = PlayBox.GetMission(Level, i);
				
			}else{
				
				playboxs[i].playBox = PlayBox.GetChallenger(Level, this.baseChallenger + i);
				
			}
			
			playboxs[i].BuildFromData();
			
		}
		
	}
	
	/// <summary>
	/// Parameterless entry points selecting tabs 0 to 4 with animation.
	/// </summary>
	public void SelectTab1(){
		selectTab(0);
	}
	
	public void SelectTab2(){
		selectTab(1);
	}
	
	public void SelectTab3(){
		selectTab(2);
	}
	
	public void SelectTab4(){
		selectTab(3);
	}
	
	public void SelectTab5(){
		selectTab(4);
	}
	
}
