using UnityEngine;

/// <summary>
/// One play box of the campaign menu (ScenarioMenuCampaign): a mission or a challenge of the tab
/// shown. The menu sets locked and playBox, then BuildFromData shows the number and title, the
/// lock, and what the player has done there: a passed mission is ticked, a challenge shows its
/// stars and the best result kept. A click on an unlocked box chooses its play and opens the start
/// panel (MenuMaster's Loading), from which the level scene is loaded.
/// </summary>
public class PlayBoxManager : MonoBehaviour {

	public UIButton button;
	public UILabel LblTitle;
	public UILabel LblRecord;
	public UISprite SprLocked;
	public UISprite SprCompleted;
	// one per star a challenge can earn
	public UISprite[] Stars;

	[HideInInspector]
	public bool locked;
	[HideInInspector]
	public PlayBox playBox;

	public void BuildFromData(){

		LblTitle.text = playBox.TitleAndNumber;

		button.isEnabled = !locked;
		SprLocked.enabled = locked;

		int stars = 0;
		string record = string.Empty;

		if(playBox.isMission){

			SprCompleted.enabled = playBox.mission.success;

		}else{

			SprCompleted.enabled = false;

			stars = playBox.challenge.starsAcquired;

			// -1 means the challenge was never flown.
			if(playBox.challenge.triedAlmostOne){
				record = playBox.challenge.formatValue(playBox.challenge.targets.userRecord);
			}

		}

		for(int i = 0 ; i < Stars.Length ; i++){
			Stars[i].enabled = !playBox.isMission && i < stars;
		}

		LblRecord.text = record;

	}

	public void OnClick(){

		if(locked) return;

		Master.currentPlayBox = playBox;
		Master.AutoStartNext = false;
		Master.SelectedSceneName = "level1";
		Master.ActiveMenu = "Campaign";
		MenuMaster.instance.Loading.SetActive(true);
		MenuMaster.instance.Loading.SendMessage("FadeIn");

	}

}
