/*
 * Shows a tappable intro banner whose link and image can be replaced through the "Remote_Banner"
 * preference. RemoteConfig can write that preference from a downloaded line. Remote images are
 * saved as PNG under persistent data and loaded from there later. Any touch, or a left click with
 * keyboard input, opens the current link once and disables the component. Each path logs one
 * "BANNERONE" view with the displayed texture's name.
 */
using UnityEngine;
using System.Collections;
using Fabric.Crashlytics;
using System;

public class RemoteIntroAds : MonoBehaviour {
	public string UrlTarget;
	protected string urlTarget = string.Empty;

	void  Awake(){
		// Sizes the stretch to the built-in texture first. The remote image, if it loads, replaces
		// both the texture and the size.
		GetComponent<UIStretch> ().initialSize = new Vector2 (
			(float)GetComponent<UITexture> ().mainTexture.width, 
			(float)GetComponent<UITexture> ().mainTexture.height
		);
		urlTarget = UrlTarget;
		string value = PlayerPrefs.GetString ("Remote_Banner");
		Debug.Log (value);
		if (!string.IsNullOrEmpty (value)) {
			try {
				// Expects "link;imageUrl". A value without a semicolon throws on tokens[1], which
				// falls back to the inspector link and the built-in texture.
				string[] tokens = value.Split (new char[]{';'});
				urlTarget = tokens [0];
				StartCoroutine(loadImage (tokens [1]));
			} catch (Exception e) {
				urlTarget = UrlTarget;
				Debug.Log(e.ToString());
				RAnalytics.DesignEvents("BANNERONE","View",GetComponent<UITexture> ().mainTexture.name);
			}
		} else {
			RAnalytics.DesignEvents("BANNERONE","View",GetComponent<UITexture> ().mainTexture.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Touch devices react to any touch. With keyboard input, only a left mouse press counts.
		if (!Master.InputKeyboard) {
		if(Input.touchCount >0){
				this.enabled =false;
				Application.OpenURL(urlTarget);
				RAnalytics.DesignEvents("BANNERONE","Choose",GetComponent<UITexture> ().mainTexture.name);
			}
		} else {
			if(Input.GetMouseButtonDown(0)){
				this.enabled =false;
				Application.OpenURL(urlTarget);
				RAnalytics.DesignEvents("BANNERONE","Choose",GetComponent<UITexture> ().mainTexture.name);
			}
		}

	}
	private IEnumerator loadImage(string imageUrl){
		string filetitle = imageUrl.Substring (imageUrl.LastIndexOf ("/"));
		Debug.Log (filetitle);
		if (!string.IsNullOrEmpty (filetitle)) {
			string filename = string.Format ("{0}/{1}.png", Application.persistentDataPath, filetitle);
			// Downloads and caches only when no file exists yet. A cached file is never refreshed,
			// even if the remote image changes under the same name.
			if (!IOAccess.FileExists (filename)) {
				Debug.Log ("save");
				WWW www = new WWW (imageUrl);
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
					Texture2D image = www.texture;
					GetComponent<UITexture> ().mainTexture = image;
					GetComponent<UIStretch> ().initialSize = new Vector2 (image.width, image.height);
					byte[] bytes = image.EncodeToPNG();
					IOAccess.WriteAllBytes(filename,bytes);
				}
			} else {
				Debug.Log ("load");
				WWW www = new WWW ("file:///" + filename);
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
					Texture2D image = www.texture;
					Debug.LogFormat("Load Texture w:{0} h:{1}",image.width,image.height);
					GetComponent<UITexture> ().mainTexture = image;
					GetComponent<UIStretch> ().initialSize = new Vector2 (image.width, image.height);
				}
			}
		}

		// The view is logged after the load attempt, even if it failed, using whichever texture is
		// showing.
		RAnalytics.DesignEvents("BANNERONE","View",GetComponent<UITexture> ().mainTexture.name);
	}
}
