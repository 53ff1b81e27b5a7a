// Stand-in for NGUI's Localization: looks keys up in the current language's "key = value" text asset (Resources "Localization/<language>", else "<language>").
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	// False until a language's dictionary has been loaded; setting it false makes the next use load again.
	public static bool localizationHasBeenSet = false;

	static string mLanguage;
	static Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	// The current language; until one is set, the "Language" player pref, else "english". Setting it loads its dictionary.
	public static string language
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage)) mLanguage = PlayerPrefs.GetString("Language", "english");
			return mLanguage;
		}
		set
		{
			mLanguage = value;
			Load();
		}
	}

	// The text of the key in the current language, or the key itself when there is none.
	public static string Get(string key)
	{
		if (!localizationHasBeenSet) Load();
		if (key == null) return null;
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}

	static void Load()
	{
		string lang = language;
		TextAsset asset = Resources.Load("Localization/" + lang) as TextAsset;
		if (asset == null) asset = Resources.Load(lang) as TextAsset;
		if (asset != null) mDictionary = new ByteReader(asset).ReadDictionary();
		else
		{
			mDictionary = new Dictionary<string, string>();
			Debug.LogWarning("Localization: no text asset for language " + lang);
		}
		localizationHasBeenSet = true;
	}
}
