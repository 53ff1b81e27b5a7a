/*
 * Shows a "no ads" upsell popup on a schedule that grows with each showing. The schedule and
 * product images come from PlayerPrefs, and counters persist across sessions. While the popup is
 * open, game time is paused. Closing or shopping restores the saved time scale and runs the
 * callback given to showIfNeeded.
 */
using System;
using UnityEngine;
using Fabric.Crashlytics;


public class PopupNoAds : MonoBehaviour {
	public delegate void PopupNoAdsCallOnClose();

	//Use texture instead of images because UIImages need to be texture of power of two.
	public UITexture[] products;
	public static PopupNoAds instance;
	public GameObject popup;
	private PopupNoAdsCallOnClose callAtClose;
	private PopupNoAdsCallOnClose callOnShop;
	/// <summary>
	/// Fallback schedule, used when the stored schedule is empty or fails to parse.
	/// </summary>
	private int [] repetitions = new int[]{ 1, 3, 5};
	private float previousTimeScale = 1.0f;

	void Awake(){
		popup.SetActive (false);
		
		for(int i =0;i<products.Length;i++){
			// Product slots read keys POPUPNOADS_PRODUCT1, POPUPNOADS_PRODUCT2 and so on, loading
			// textures from Resources under "Store/". Empty keys or missing textures leave the
			// slot unchanged.
			string path = PlayerPrefs.GetString (string.Format ("POPUPNOADS_PRODUCT{0}",i+1), string.Empty);
			if(!string.IsNullOrEmpty(path)){
				Texture2D texture = (Texture2D)Resources.Load(string.Format("Store/{0}",path));
				if(texture != null){
				products[i].mainTexture =texture;
				 }
			}
			}
		
		string rep = PlayerPrefs.GetString ("POPUPNOADS_REPETITIONS","1;5;15");
		try {
			string[] tokens = rep.Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries);
			int[] repProt= new int[tokens.Length];
			for(int i=0; i<tokens.Length;i++){
				// One bad token throws before repetitions is replaced, so the whole stored
				// schedule is ignored and the exception is logged.
				repProt[i] = int.Parse(tokens[i],Master.SysCulture);
			}
			if(repProt.Length>0)repetitions = repProt;
		} catch (Exception e) {
			Debug.LogException(e);
			Crashlytics.RecordCustomException("POPUPNOADS_REPETITIONS Parsing",e.Message,e.StackTrace);
		}
		instance = this;

	}

	/// <summary>
	/// Counts a request and shows the popup once the count reaches the threshold for the current
	/// showing. With "1;5;15", the first call shows it, then every fifth call shows it once, and
	/// after that every fifteenth call.
	/// </summary>
	public bool showIfNeeded( PopupNoAdsCallOnClose _callAtClose = null, PopupNoAdsCallOnClose _callOnShop = null){
		callAtClose = _callAtClose;
		callOnShop  =_callOnShop;
		int request = PlayerPrefs.GetInt ("POPUPNOADS_REQUEST",0) + 1;
		int showtimes = PlayerPrefs.GetInt ("POPUPNOADS_SHOW",0);
		// Once every threshold has been used, the last one repeats.
		int showat = repetitions [repetitions.Length - 1];
		if (showtimes < repetitions.Length) {
			showat = repetitions [showtimes];
		}
		Debug.LogFormat ("Popup no ads Repetition np:{0} showat:{1}", request, showat);
		if (request >= showat) {
			RAnalytics.DesignEvents("POPUPNOADS","View");
			ShowPopup ();
			// Resets the request count and advances the showing index only when the popup actually
			// appears.
			PlayerPrefs.SetInt ("POPUPNOADS_REQUEST", 0);
			PlayerPrefs.SetInt ("POPUPNOADS_SHOW", showtimes + 1);
			return true;
		} else {
			PlayerPrefs.SetInt ("POPUPNOADS_REQUEST", request);
		}
		return false;
	}

	public void Close(){
		RAnalytics.DesignEvents("POPUPNOADS","NoThanks");
		HidePopup ();
	}
	public void ShopNow(){
		RAnalytics.DesignEvents("POPUPNOADS","Shop");
		MenuViewShopAndMore.SourceMenu = "Home";
		MenuViewShopAndMore.ProductID = -2;
		MenuViewShopAndMore.TargetPanel = 1;
		// Inside the menu scene the shop view opens directly. Otherwise the active menu is set and
		// the menu scene is loaded.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals ("menu")) {
			MenuMaster.instance.LoadView ("ShopAndMore");
		} else {
			Master.ActiveMenu = "ShopAndMore";
			MenuMaster.PlaySceneLevel ("menu");
		}
		popup.SetActive (false);
		Time.timeScale = previousTimeScale;
		// Only callOnShop runs here, not callAtClose.
		if (callOnShop != null)
								callOnShop ();
	}

	private void ShowPopup(){
		Debug.Log ("SCALE:" + Time.timeScale);
		popup.SetActive (true);
		// Saves the current time scale so HidePopup and ShopNow can restore it after freezing time
		// at zero.
		previousTimeScale = Time.timeScale;
		Time.timeScale =0;
		
		
	}
	
	private void HidePopup(){
		popup.SetActive (false);
		Time.timeScale = previousTimeScale;
		if (callAtClose != null)
			callAtClose ();
	}
	
	
}
