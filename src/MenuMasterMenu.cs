/*
 * Main-menu variant of MenuMaster. Awake adds quality setup after the base singleton and ad setup.
 * Start undoes state left by gameplay: screen sleep, the activity indicator, timeScale and the
 * banner. It then makes sure a Manager object exists and opens Master.ActiveMenu, or StartView
 * when that is empty. It also alternates the background music, starts the ad-list download and
 * tries the first-time interstitial.
 */
using UnityEngine;
using System.Collections;

public class MenuMasterMenu : MenuMaster
{
	/// <summary>
	/// Static, so the value survives scene loads and the track alternates on each menu visit: -1
	/// becomes 0, then 2, then 0 again.
	/// </summary>
	static int lastMusic=-1;
	
	public static bool firstIADShowed=false;
	
	protected override void Awake ()
    {
		base.Awake ();
		QualitySet.Init();
   	}
	
	protected override void Start()
	{
		InputManager.ActiveInputManager.ScreenSleepSystem();
		
		// Stops the indicator that MenuMaster.PlaySceneLevel started before the scene load.
		Handheld.StopActivityIndicator ();
		Time.timeScale=1f;
		
		Resources.UnloadUnusedAssets();
		
        iAD.HideBannerIfNeeded();

		if( GameObject.Find("Manager") == null )
		{
			Instantiate(Resources.Load("Menu/Manager")); //instantiate the resources prefab everytime we go to a scene which doesn't have the manager
		}
		
		// Master.ActiveMenu lets gameplay choose the view to return to; for example, the fast-land
		// start sets it to "Home".
		if(string.IsNullOrEmpty( Master.ActiveMenu))
		{			
			if (!string.IsNullOrEmpty(StartView))
			{
				LoadView(StartView);
			}			
		}else LoadView( Master.ActiveMenu );
		
		if(!Master.IntroMusicPlayed)
			Master.IntroMusicPlayed=true;

		if(lastMusic==0)
		{
			lastMusic=2;
		}else
			lastMusic=0;
		
		BackgroundMusicManager.FadeToMusic(lastMusic);
		
		StartCoroutine(checkCyvavanAds());
		
		// The first-time interstitial is counted as shown only if the result is not the default
		// ADS_NO_SHOWED, so it is tried again on the next menu load.
		if(!firstIADShowed && !Master.ActiveMenu.Equals("ShopAndMore"))
		if(iAD.StaticShowInterstitial("menu_firsttime")!=default(iAD.WhatOccurAfterShowAds))
			firstIADShowed=true;
	}

	
	/// <summary>
	/// Downloads a text file and stores it under the Meteo key; on an error or timeout it only
	/// logs.
	/// </summary>
	IEnumerator downloadmeteo()
    {
        string url = "http://services.example/el/meteo.txt";
		
        WWW w = new WWW(url);
        
		float duration = 0;
        // The timeout adds up Time.deltaTime, so it counts scaled time; Start has set timeScale to
        // 1 by then.
        while(!w.isDone && duration < 30 && w.error == null) {
            duration += Time.deltaTime;
        	yield return 0;
        }

        if(w.error == null && duration < 30)
		{
            PlayerPrefs.SetString("Meteo",w.text);
        }
        else
        {
            Debug.Log(w.error);
        }
    }
	
	IEnumerator checkCyvavanAds()
    {
		// Runs only while the CyvavanAds key is absent and the device is online, so the list is
		// saved at most once; later visits skip the request.
		if(!PlayerPrefs.HasKey("CyvavanAds") && Application.internetReachability!=NetworkReachability.NotReachable)
		{
			string credits_url=string.Empty;

			// The market name is lowercased into the file name.
			credits_url=string.Format("http://services.example/el/ads_{0}.txt",Master.Market.ToString().ToLower());
			
	        WWW w = new WWW(credits_url);
	        
			float duration = 0;
	        while(!w.isDone && duration < 30 && w.error == null) {
	            duration += Time.deltaTime;
	        	yield return 0;
	        }

	        if(w.error == null && duration < 30)
			{
				string [] propertyButtons=w.text.Split(new char[]{'\n'});
				
	            // The first line works as an id; the saved text is replaced only when it differs
	            // from the stored id, so if "7" matches a stored "7", nothing is written.
	            if(propertyButtons[0]!=PlayerPrefs.GetString("CyvavanAdsId",string.Empty))
				{
					PlayerPrefs.SetString("CyvavanAdsId",propertyButtons[0]);
					PlayerPrefs.SetString ("CyvavanAds",w.text);
				}
	        }
	        else
	        {
	            Debug.Log(w.error);
	        }
		}
    }
}
