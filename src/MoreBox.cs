/*
 * One entry in a list of links. LoadItem must run before Start, because Start reads the stored
 * icon name once. A name containing "http" is downloaded; any other name is loaded from Resources
 * under Menu/More. A click logs an analytics event and opens Url.
 */
using UnityEngine;
using System.Collections;

public class MoreBox : MonoBehaviour {
    public UITexture TexIcon;
    public UILabel   LblTitle;
    public UILabel LblDescription;
    public string Url;

    string iconName = string.Empty;

	// Use this for initialization
	void Start () {
        // Any name containing "http" anywhere is treated as a web address.
        if ( iconName.Contains("http"))
        {
            StartCoroutine(LoadIcon(iconName));
        }else
            TexIcon.mainTexture = (Texture2D)Resources.Load(string.Format("Menu/More/{0}", iconName));
	}

    public void LoadItem(string iconName, string title, string description)
    {
        // The three-argument form supplies a fixed default link.
        LoadItem(iconName, title, description, "http://www.cyvavan.com");
    }

    public void LoadItem( string iconName, string title, string description, string url)
    {
 
            this.iconName = iconName;
            LblTitle.text = title;
            LblDescription.text = description;
            Url = url;

    }

    IEnumerator LoadIcon(string icon)
    {
        WWW www = new WWW(icon);
        yield return www;
        // The texture is assigned only when the download reports no error; on failure the icon
        // keeps its current texture.
        if (string.IsNullOrEmpty(www.error))
        {
            TexIcon.mainTexture = www.texture;
        }

    }

    public void ItemClick()
    {
        RAnalytics.DesignEvents("MAINMORE", "Choose", LblTitle.text);
        Application.OpenURL(Url);
    }
 
}
