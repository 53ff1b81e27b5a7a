/*
 * Between-levels view. InitView fills the start panel from Master.currentPlayBox.nextPlayBox,
 * whose mission, challenge or fast-land flag picks the form. For fast land, it also restores the
 * saved damage-level toggle and sizes or hides the purchase button by how many of products 1 to 9
 * are owned. StartNextLevel makes the next play box current and reloads the current scene after an
 * interstitial step. Home loads the main menu, and ShopNow opens the shop inside the menu scene.
 */
using System.Globalization;
using UnityEngine;

public class MenuViewNext : MenuView {

	public StartPanelManager startPanelManager;

	public Transform FastLandSelectionGroup;
	
	public Transform startButton;
	public Transform backButton;

    public UIWidget ButtonPurchase;

	public override void InitView()
	{
		base.InitView();
		
        Time.timeScale = 1;
        Debug.Log("Master.currentPlayBox.nextPlayBox" + Master.currentPlayBox.nextPlayBox); 
		if (Master.currentPlayBox.nextPlayBox.isMission)
		{
			startPanelManager.initFromMission(Master.currentPlayBox.nextPlayBox.levelTitle, Master.currentPlayBox.nextPlayBox.mission, true);
		}
		
		else if (Master.currentPlayBox.nextPlayBox.isChallenge)
		{
			startPanelManager.initFromChallenger(Master.currentPlayBox.nextPlayBox.levelTitle, Master.currentPlayBox.nextPlayBox.challenge, true);
		}
		
		else if (Master.currentPlayBox.nextPlayBox.isFastLand)
		{
			// The saved index selects a child of FastLandSelectionGroup by position, so it must be
			// below that group's child count.
			var lastselection = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
            FastLandSelectionGroup.GetChild(lastselection).GetComponent<UIToggle>().value = true;
			startPanelManager.initFromFastLand(Master.currentPlayBox.nextPlayBox.fastland, true);
            // Counts owned products 1 to 9. None gives a width of 620, one gives 460, two gives
            // 290, and three or more hide the button's parent.
            int purchases = 0;
            if (ProductScenarioInformations.isProductPurchased(1))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(2))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(3))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(4))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(5))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(6))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(7))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(8))
                purchases++;
            if (ProductScenarioInformations.isProductPurchased(9))
                purchases++;
            if (purchases < 1)
                ButtonPurchase.width = 620;
            else if (purchases < 2)
                ButtonPurchase.width = 460;
            else if (purchases < 3)
                ButtonPurchase.width = 290;
            else if (purchases >= 3)
                ButtonPurchase.transform.parent.gameObject.SetActive(false);
		}
	}

	
	public void StartNextLevel()
	{
        // Switching to the next play box and loading the scene both run in the callback passed to
        // the interstitial call.
        iAD.StaticShowInterstitialAndCall("game_start", () =>
        {
            Time.timeScale = 1;
            Master.currentPlayBox = Master.currentPlayBox.nextPlayBox;
            MenuMaster.PlaySceneLevel(Application.loadedLevelName);
        }, null);
	}
	
	public void Home()
	{   Time.timeScale = 1;
		MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
	}
	
	
	
	public void FastLandLevelChangeLevel()
	{
        
        // Toggle changes also reach this handler for the toggle being switched off; only the one
        // now on is handled.
        if (!UIToggle.current.value) return;
        // The level is the single character at index 5 of the toggle's name; for example, a name
        // like Level3 yields 3. A non-digit there throws.
        int fastlevelselection = int.Parse(UIToggle.current.gameObject.name.Substring(5, 1), CultureInfo.InvariantCulture);
        PlayerPrefs.SetInt("fastland_selectedlevel", fastlevelselection);
        Debug.Log("Selected:" + fastlevelselection);
        // The chosen level is saved for the next visit and also written into the pending fast-land
        // play box.
        Master.currentPlayBox.nextPlayBox.fastland.DamageLevel = fastlevelselection;
        
	}

    public void ShopNow()
    {
        Master.ActiveMenu = "ShopAndMore";
        RAnalytics.DesignEvents("LANDNOW", "BuyMore", null, null, null);
        // These statics are set before the scene loads, so the shop view opens on panel 1 and
        // returns to Home.
        MenuViewShopAndMore.SourceMenu = "Home";
        MenuViewShopAndMore.ProductID = -1;
        MenuViewShopAndMore.TargetPanel = 1;
        MenuMaster.PlaySceneLevel("menu");
    }

}
