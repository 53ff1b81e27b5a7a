/*
 * Restores line breaks in run-together translation text. Each Italian_Reference key found after a
 * space, '.', '!' or '?' and before '=' or ' =' gets a newline placed before it, and the result is
 * written to LANGUAGE_SPLIT.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class LanguageSplitter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		TextAsset languageDataContentText;
		languageDataContentText = (TextAsset) Resources.Load("French_full");
		TextAsset languageDataContentText2;
		languageDataContentText2 = (TextAsset) Resources.Load("Italian_Reference");

		string tot = languageDataContentText.text;
		ByteReader reader = new ByteReader (languageDataContentText2);
		Dictionary<string,string> v2 = reader.ReadDictionary();
		foreach (KeyValuePair<string,string> item in v2) { 		
			// "Salut title=Titre" becomes "Salut\ntitle=Titre", and "fin.title=" keeps its dot as
			// "fin.\ntitle=".
			tot = tot.Replace(" "+item.Key+"=","\n" + item.Key+"=");
			tot = tot.Replace(" "+item.Key+" =","\n" + item.Key+" =");
			tot = tot.Replace("."+item.Key+"=",".\n" + item.Key+"=");
			tot = tot.Replace("."+item.Key+" =",".\n" + item.Key+" =");
			tot = tot.Replace("!"+item.Key+"=","!\n" + item.Key+"=");
			tot = tot.Replace("!"+item.Key+" =","!\n" + item.Key+" =");
			tot = tot.Replace("?"+item.Key+"=","?\n" + item.Key+"=");
			tot = tot.Replace("?"+item.Key+" =","?\n" + item.Key+" =");		
			Debug.Log(item.Key);
		}
		
		File.WriteAllText("LANGUAGE_SPLIT",tot);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
