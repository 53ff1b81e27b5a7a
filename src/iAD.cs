/*
 * Gates ad moments. Static helpers find the persistent object named iAD and forward calls to its
 * component. They return a neutral result when ads are off or no such object exists. An
 * interstitial request is checked against the game state and a per-tag repetition rule. If both
 * allow it, PopupNoAds is asked to show its prompt in place of an ad. The caller's continuation
 * then runs at once unless the prompt was shown, in which case it has already been passed to the
 * popup.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;


public class iAD : MonoBehaviour {
	
	/// <summary>
	/// Tags for ad moments. Only the first four get repetition rules, and isValidMoment needs a tag
	/// that has one.
	/// </summary>
	public const string MENU_FIRSTTIME = "menu_firsttime";
	public const string GAME_END = "game_end";
    public const string GAME_START = "game_start";
    public const string GAME_LEGACY = "game_legacy";
    public const string BANNER_CAREER = "banner_career";
    public const string BANNER_LOAD_LEVEL = "banner_load_level";
    public const string BANNER_GAME_PAUSE = "banner_game_pause";
    public const string BANNER_GAME_END_FAIL = "banner_game_end_fail";
    public const string BANNER_GAME_END_WIN = "banner_game_end_win";
    public enum WhatOccurAfterShowAds{ ADS_NO_SHOWED, ADS_SHOWED, PROMPT_POPUP};

    /// <summary>
    /// Static, so the rules outlive scene loads. Add rejects duplicate keys, so LoadRepetition may
    /// run only once per process.
    /// </summary>
    static Dictionary<string, AdsRepetitions> Repetitions = new Dictionary<string, AdsRepetitions>();
    [Obsolete]
    public static void StaticLoadInterstitial() {

        Debug.Log("ADS - StaticLoadInterstitial");

        if (!Master.Ads)
            return;
        
        GameObject goIAD = GameObject.Find("iAD");

        if (goIAD != null && Master.Ads) {
            goIAD.GetComponent<iAD>().LoadInterstitial();
        }
    }

    /// <summary>
    /// The end-of-game moment is tried first. If it returns ADS_NO_SHOWED, the start moment is
    /// tried, and that call runs the continuation unless it prompts. A PROMPT_POPUP result leaves
    /// the continuation with the popup.
    /// </summary>
    public static void ShowEndOrStartInterstitialAndCall(PopupNoAds.PopupNoAdsCallOnClose continueProcess) {
        Debug.Log("ADS - ShowEndOrStartInterstitialAndCall");
        WhatOccurAfterShowAds endshowed = iAD.StaticShowInterstitial(GAME_END, continueProcess);

        if (endshowed == WhatOccurAfterShowAds.ADS_SHOWED)
            continueProcess();
        else if(endshowed == WhatOccurAfterShowAds.ADS_NO_SHOWED)
            iAD.StaticShowInterstitialAndCall(GAME_START, continueProcess);        
    }
	
	public static WhatOccurAfterShowAds StaticShowInterstitialAndCall(
        string tag, 
        PopupNoAds.PopupNoAdsCallOnClose callOnPopupClose,
        PopupNoAds.PopupNoAdsCallOnClose callOnShop = null) {

        Debug.Log("ADS - StaticShowInterstitialAndCall");
		WhatOccurAfterShowAds showed = iAD.StaticShowInterstitial(tag, callOnPopupClose, callOnShop);
		
        // When the popup was prompted, the callback was passed to PopupNoAds and is not called
        // here.
        if(showed != WhatOccurAfterShowAds.PROMPT_POPUP)
            callOnPopupClose();

        return showed;
	}

    public static WhatOccurAfterShowAds StaticShowInterstitial(
        string tag, 
        PopupNoAds.PopupNoAdsCallOnClose callOnPopupClose = null,
        PopupNoAds.PopupNoAdsCallOnClose callOnShop = null) {
        Debug.Log("ADS - StaticShowInterstitial "+ tag);

        if (!Master.Ads)
            return WhatOccurAfterShowAds.ADS_NO_SHOWED;
		
		GameObject goIAD = GameObject.Find("iAD");
		
		if (goIAD != null && Master.Ads) {
            return goIAD.GetComponent<iAD>().ShowInterstitial(tag, callOnPopupClose, callOnShop);
		}

        return WhatOccurAfterShowAds.ADS_NO_SHOWED;
    }
	
	bool isValidMoment(string tag)
	{
        Debug.Log("ADS - isValidMoment");
        
		// In the main menu only the repetition rule decides. Elsewhere, active unpaused play or
		// intro never allows an interstitial and neither does a replay; any other moment uses the
		// rule. The indexer throws for a tag without a rule.
		if(Application.loadedLevelName == Master.MainMenuLevelName)
			return Repetitions[tag].canShow();
		else
		if((Master.GameState == eGameState.PLAYING || Master.GameState == eGameState.INTRO) && !Master.Paused)
			return false;
		else
		if(!Master.Replay)
			return Repetitions[tag].canShow();
		
		return false;
	}
	
	public static iAD getIADComponent()
	{
		if (!Master.Ads)
			return null;

        GameObject goIAD = GameObject.Find("iAD");
		
		if (goIAD != null)
            return goIAD.GetComponent<iAD>();

        return null;
	}

	public static void LoadBannerIfNeeded(string tag) {
        Debug.Log("ADS - LoadBannerIfNeeded");

		iAD iad = getIADComponent();
		
		if (iad != null)
			iad.LoadBanner(tag);
	}

	public static void LoadInterstitialIfNeeded() {
        Debug.Log("ADS - LoadInterstitialIfNeeded");

		iAD iad = getIADComponent();
		
		if (iad != null)
			iad.LoadInterstitial();
	}
	
	public static void HideBannerIfNeeded() {
        Debug.Log("ADS - HideBannerIfNeeded");
		iAD iad = getIADComponent();
		
		if (iad != null)
			iad.HideBanner();
	}
	
	void OnEnable()
	{

	}
	
	void OnDisable()
	{
	}
	
	void Awake() {
		// Every static helper finds this object by the name iAD, so the name is required.
		// DontDestroyOnLoad keeps the object across scene loads.
		gameObject.name = "iAD";
		DontDestroyOnLoad(this);
		LoadRepetition();
	}
	
	public static void LoadRepetition()
	{
        // A value saved in PlayerPrefs under the tag replaces the built-in default; either string
        // is read by AdsRepetitions.Parse.
        Repetitions.Add(MENU_FIRSTTIME, AdsRepetitions.Parse(MENU_FIRSTTIME, PlayerPrefs.GetString(MENU_FIRSTTIME, "1440:1;1440:1;30:1")));
		Repetitions.Add(GAME_END, AdsRepetitions.Parse(GAME_END, PlayerPrefs.GetString(GAME_END, "0:1")));
        Repetitions.Add(GAME_START, AdsRepetitions.Parse(GAME_START, PlayerPrefs.GetString(GAME_START, "0:0")));
        Repetitions.Add(GAME_LEGACY, AdsRepetitions.Parse(GAME_LEGACY, PlayerPrefs.GetString(GAME_LEGACY, "0:0")));


    }

    #region BANNER
    public void HideBanner() {
    }
	
	public void LoadBanner(string tag)
	{
    }
    #endregion

    #region INTERSTITIAL
    public void LoadInterstitial() {
        Debug.Log("ADS - LoadInterstitial");
        
    }

    public WhatOccurAfterShowAds ShowInterstitial(
        string tag, 
        PopupNoAds.PopupNoAdsCallOnClose callOnPopupClose, 
        PopupNoAds.PopupNoAdsCallOnClose callOnShop) {

        String isOnline = "Online";

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            isOnline = "Offline";
        }
        Debug.Log("ADS - ShowInterstitial");
        // The conditions are checked left to right, so the popup is consulted only at a valid
        // moment and only when its instance exists. ADS_SHOWED is never returned here.
        if (isValidMoment(tag) && PopupNoAds.instance != null && PopupNoAds.instance.showIfNeeded(callOnPopupClose, callOnShop))
            return WhatOccurAfterShowAds.PROMPT_POPUP;
        return WhatOccurAfterShowAds.ADS_NO_SHOWED;
    }
    #endregion
}
