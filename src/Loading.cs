/*
 * Runs the start screen shown before a flight. StartLoading enables the buttons, saves a blurred
 * background texture and hides the menu underneath. Flight-simulator play boxes go straight to the
 * scene load after a short fade. Missions, challenges and fast land instead get their start panel;
 * fast land also restores its saved damage level and sizes the purchase button. Play, close and
 * Shop disable both buttons, then either fade into the scene or fade the screen out and bring the
 * menu back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class Loading : MonoBehaviour {

	public StartPanelManager startPanelManager;
	public GameObject FirstControlFocus;
	public UIButton backButton;
	public UIButton startButton;
	public UIWidget LoadingText;
	public Transform FastLandSelectionGroup;
	public UILabel FastLandLabel;
	public UIWidget ButtonPurchase;

	public void StartLoading()
	{
		this.startButton.isEnabled=true;
		this.backButton.isEnabled=true;

		// Keyboard input needs a selected control, so the controller scheme is switched on and
		// focus is put on the first control.
		if(FirstControlFocus!=null&&Master.InputKeyboard)
		{
			UICamera.currentScheme=UICamera.ControlScheme.Controller;
			UICamera.selectedObject=FirstControlFocus;
		}

		var screenBlur=this.GetComponentInChildren<ScreenBlurBase>();
		if(screenBlur!=null)
		{
			Master.LoadingTexture=screenBlur.GetBlurredTexture();
		}

		if(Master.currentPlayBox.isFlightSimulator)
		{
			showMenuUnder(false);
			this.startPanelManager.gameObject.SetActive(true);
			this.StartCoroutine(this.StartPlayImmediate());
		}else
		{
			this.startPanelManager.gameObject.SetActive(true);
			this.startPanelManager.SendMessage("StartFade",SendMessageOptions.DontRequireReceiver);
			if(Master.currentPlayBox.isMission)
			{
				startPanelManager.initFromMission(Master.currentPlayBox.levelTitle,Master.currentPlayBox.mission,true);
			}else if(Master.currentPlayBox.isChallenge)
			{
				startPanelManager.initFromChallenger(Master.currentPlayBox.levelTitle,Master.currentPlayBox.challenge,true);
			}else if(Master.currentPlayBox.isFastLand)
			{
                // The saved level, default 0, is also the child index of its toggle; the play box
                // gets the same value.
                var selectedLevel = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
				startPanelManager.initFromFastLand(Master.currentPlayBox.fastland, true);
				FastLandSelectionGroup.GetChild(selectedLevel).GetComponent<UIToggle>().value = true;
                Master.currentPlayBox.fastland.DamageLevel = selectedLevel;

				if(Master.LiteVersion)
				{					
                    FastLandLabel.text = Localization.Get("fastland_promo");
				}else
				{
					FastLandLabel.text = Localization.Get("fastland_promo_pro");
				}

				// Настройка управление
				this.startButton.GetComponent<UIButtonKeysE>().selectOnDown=this.startButton.GetComponent<UIButtonKeysE>().selectOnUp=FastLandSelectionGroup.GetChild(5).GetComponent<UIButtonKeysE>();
				this.backButton.GetComponent<UIButtonKeysE>().selectOnDown=this.backButton.GetComponent<UIButtonKeysE>().selectOnUp=FastLandSelectionGroup.GetChild(0).GetComponent<UIButtonKeysE>();

				// Настройка информации о покупке
				var i=0;
				// Counts owned products 1 to 9, and the purchase button narrows as the count
				// grows: none gives 620, one 460, two 290, and three or more hide its parent.
				if(ProductScenarioInformations.isProductPurchased(1)) i++;
				if(ProductScenarioInformations.isProductPurchased(2)) i++;
				if(ProductScenarioInformations.isProductPurchased(3)) i++;
				if(ProductScenarioInformations.isProductPurchased(4)) i++;
				if(ProductScenarioInformations.isProductPurchased(5)) i++;
				if(ProductScenarioInformations.isProductPurchased(6)) i++;
				if(ProductScenarioInformations.isProductPurchased(7)) i++;
				if(ProductScenarioInformations.isProductPurchased(8)) i++;
				if(ProductScenarioInformations.isProductPurchased(9)) i++;

                if (i < 1)
                    ButtonPurchase.width = 620;
                else if (i < 2)
                    ButtonPurchase.width = 460;
                else if (i < 3)
                    ButtonPurchase.width = 290;
                else if (i >= 3)
                    ButtonPurchase.transform.parent.gameObject.SetActive(false);
			}

			// The menu view stays hidden behind the start panel until hide() turns it back on.
			showMenuUnder(false);
		}
	}

	/// <summary>
	/// Main is optional on a menu view, hence the null check.
	/// </summary>
	private void showMenuUnder(bool show)
	{
		MenuMaster.instance.ActiveMenuView.gameObject.SetActive(show);
		if(MenuMaster.instance.ActiveMenuView.Main!=null)
		{
			MenuMaster.instance.ActiveMenuView.Main.SetActive(show);
		}
	}

	public void Shop()
	{		
		backButton.isEnabled=false;
		startButton.isEnabled=false;
		// The fade-out starts first and continues over the following frames while the shop view is
		// loaded.
		StartCoroutine(hide());
		RAnalytics.DesignEvents("LANDNOW","BuyMore");
		MenuViewShopAndMore.SourceMenu="Home";
		MenuViewShopAndMore.ProductID=-1;
		MenuViewShopAndMore.TargetPanel=1;
		MenuMaster.instance.LoadView("ShopAndMore");
	}

	public void close()
	{
		backButton.isEnabled=false;
		startButton.isEnabled=false;
		StartCoroutine(hide());
		// Only fast land goes back to Home; other modes just reveal the menu behind.
		if(Master.currentPlayBox.isFastLand)
		{
			MenuMaster.instance.LoadView("Home");
		}
	}

	/// <summary>
	/// Fades this panel and the start panel over 0.25 s, stepping about 30 times a second, then
	/// restores the menu and deactivates both.
	/// </summary>
	private IEnumerator hide()
	{
		var time=Time.realtimeSinceStartup;
		var basePos=0f;
		while(basePos<1)
		{
			basePos=Mathf.Clamp01((Time.realtimeSinceStartup-time)/0.25f);
			this.GetComponent<UIPanel>().alpha=1f-basePos;
			this.startPanelManager.transform.GetComponent<UIPanel>().alpha=1f-basePos;
			yield return new WaitForSeconds(1/30f);
		}
		showMenuUnder(true);
		this.startPanelManager.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
	}

	public void FadeIn()
	{
		this.GetComponent<UIPanel>().alpha=1f;
	}

	public void Play()
	{
        // The interstitial call gets two callbacks: the first starts the scene load, the second
        // only fades the screen out.
        iAD.StaticShowInterstitialAndCall("game_start",
            () => {
                base.StartCoroutine(StartPlay());
            },
            () => {
                backButton.isEnabled=false;
                startButton.isEnabled=false;
                StartCoroutine(hide());
            }
        );
	}

	/// <summary>
	/// Uses the same 0.25 s ramp, here fading the loading text in while the start panel fades out.
	/// Calibration is set just before the scene load.
	/// </summary>
	private IEnumerator StartPlay()
	{
		backButton.isEnabled=false;
		startButton.isEnabled=false;
		var time=Time.realtimeSinceStartup;
		var basePos=0f;
		LoadingText.color=new Color(1f,1f,1f,0f);
        LoadingText.gameObject.SetActive(true);

		while(basePos<1)
		{
			basePos=Mathf.Clamp01((Time.realtimeSinceStartup-time)/0.25f);
			LoadingText.color=new Color(1f,1f,1f,basePos);
			this.startPanelManager.transform.GetComponent<UIPanel>().alpha=1f-basePos;
			yield return new WaitForSeconds(1/30f);
		}		
		this.startPanelManager.gameObject.SetActive(false);
        InputManager.ActiveInputManager.SetCalibration();
		MenuMaster.PlaySceneLevel(Master.SelectedSceneName);
	}

	/// <summary>
	/// Used by the flight-simulator path; unlike StartPlay it leaves the start panel's alpha alone
	/// and fades only the loading text.
	/// </summary>
	private IEnumerator StartPlayImmediate()
	{
		backButton.isEnabled=false;
		startButton.isEnabled=false;
		var time=Time.realtimeSinceStartup;
		var basePos=0f;
		LoadingText.color=new Color(1f,1f,1f,0f);
        LoadingText.gameObject.SetActive(true);

		while(basePos<1)
		{
			basePos=Mathf.Clamp01((Time.realtimeSinceStartup-time)/0.25f);
			LoadingText.color=new Color(1f,1f,1f,basePos);			
			yield return new WaitForSeconds(1/30f);
		}		
        InputManager.ActiveInputManager.SetCalibration();
		MenuMaster.PlaySceneLevel(Master.SelectedSceneName);
	}

	public void FastLandLevelChangeLevel()
	{
		// Toggles being unchecked also trigger this handler; they are ignored so only the newly
		// checked level is stored.
		if(!UIToggle.current.isChecked)
		{
			return;
		}
        // The level is the single digit at index 5 of the toggle's name, so a toggle named Level3
        // gives 3. A non-digit there throws FormatException.
        int selectedLevel = int.Parse(UIToggle.current.gameObject.name.Substring(5, 1), CultureInfo.InvariantCulture);
        PlayerPrefs.SetInt("fastland_selectedlevel", selectedLevel);
        Debug.Log("Selected:" + selectedLevel);
        Master.currentPlayBox.fastland.DamageLevel = selectedLevel;
	}
}
