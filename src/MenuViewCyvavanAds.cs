/*
 * Shows a promotion saved in player prefs as newline-separated key=value text. InitView parses it
 * into a dictionary, fills the title and description for the current language (falling back to
 * English), takes an optional link and icon, and records when the promotion was viewed. LoadIcon
 * downloads the icon in a coroutine and shows it on the button texture. NextClick leaves for the
 * menu scene, and LinkClick opens whichever link InitView left in linkUrl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuViewCyvavanAds : MenuView {
	
	
	public UILabel LblTitle, LblDescription;
	public UITexture BtnTexture;
	/// <summary>
	/// Default target for LinkClick, replaced only when the stored text has a "url" key.
	/// </summary>
	protected string linkUrl = "http://www.studio.example";
	
	public override void InitView() {
		base.InitView();
		string str = PlayerPrefs.GetString("CyvavanAds");
		// A missing or empty prefs entry skips everything, so the labels and the default link stay
		// as they are.
		if(!string.IsNullOrEmpty(str)) {
			try {
				Dictionary<string, string> dictionaryCyvavan = new Dictionary<string, string>();
				foreach(string line in str.Split(new char[]{ '\n' })) {
					if(line.Contains("=")) {
						// The value keeps all text after the first '='; a duplicate
						// key makes Add throw and drops the whole stored promotion.
						dictionaryCyvavan.Add(line.Split(new char[]{ '=' }, 2)[0], line.Split(new char[]{ '=' }, 2)[1]);
					}
				}
				string title = String.Empty;
				string description = String.Empty;
				// Keys are "title_" plus the current language, such as "title_german"; if that is
				// missing "title_english" is tried, and otherwise the title stays empty.
				if(dictionaryCyvavan.ContainsKey(String.Format("title_{0}", Master.CurrentLanguage))) {
					title = dictionaryCyvavan[String.Format("title_{0}", Master.CurrentLanguage)];
				} else if(dictionaryCyvavan.ContainsKey(String.Format("title_{0}", "english"))) {
					title = dictionaryCyvavan[String.Format("title_{0}", "english")];
				}
				if(dictionaryCyvavan.ContainsKey(String.Format("description_{0}", Master.CurrentLanguage))) {
					description = dictionaryCyvavan[String.Format("description_{0}", Master.CurrentLanguage)];
				} else if(dictionaryCyvavan.ContainsKey(String.Format("description_{0}", "english"))) {
					description = dictionaryCyvavan[String.Format("description_{0}", "english")];
				}
				if(dictionaryCyvavan.ContainsKey("url")) {
					linkUrl = dictionaryCyvavan["url"];
				}
				LblTitle.text = title;
				LblDescription.text = description;
				if(dictionaryCyvavan.ContainsKey("icon")) {
					StartCoroutine(LoadIcon(dictionaryCyvavan["icon"]));
				}
				// The view time is written as a tick count, and only after parsing and label
				// assignment succeed, because any exception above jumps straight to the catch.
				PlayerPrefs.SetString("CyvavanAdsViewedDate", DateTime.Now.Ticks.ToString());
			} catch(Exception e) {
				Debug.Log(e.ToString());
				// Deleting the stored promotion on any failure stops the next InitView from
				// parsing the same text again.
				PlayerPrefs.DeleteKey("CyvavanAds");
			}
			Debug.Log(linkUrl);
		}
	}
	
	private IEnumerator LoadIcon(string icon) {
		WWW www = new WWW(icon);
		yield return www;
		// On a download error the button keeps its previous texture and color.
		if(String.IsNullOrEmpty(www.error)) {
			BtnTexture.mainTexture = www.texture;
			BtnTexture.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}
	
	public void NextClick() {
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();

		// Unused assets are unloaded before the menu scene loads only when the quality setting
		// asks for forced memory release.
		if(QualitySet.forceMemoryRelease) {
			Resources.UnloadUnusedAssets();
		}
		Application.LoadLevel("menu");
	}
	
	public void LinkClick() {
		Debug.Log(linkUrl);
		Application.OpenURL(linkUrl);
	}
}
