/*
 * Checks localisation text resources. Start runs Test2 for six languages, which logs each Italian
 * key that a language lacks. The filename overload merges the "f18/" variant into the base file:
 * each differing value is logged beside the Italian text and replaced. The merged dictionary and
 * the log are then written to the working directory, and Test2 rechecks the base resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using UnityEngine;

public class LanguageF18Compare : MonoBehaviour {
	void Start () {
		Test2("French");
		Test2("German");
		Test2("Spanish");
		Test2("English");
		Test2("Chinese");
		Test2("Russian");
	}
	void Start (string filename) {
		TextAsset languageDataContentText;
		languageDataContentText = (TextAsset) Resources.Load(filename);
		TextAsset languageDataContentText2;
		languageDataContentText2 = (TextAsset) Resources.Load("f18/"+filename);
		TextAsset languageDataContentText3;
		languageDataContentText3 = (TextAsset) Resources.Load("Italian");
		
		ByteReader reader = new ByteReader (languageDataContentText);
		Dictionary<string,string> v1 = reader.ReadDictionary();
		
		ByteReader reader2 = new ByteReader (languageDataContentText2);
		Dictionary<string,string> v2 = reader2.ReadDictionary();
		
		ByteReader reader3 = new ByteReader (languageDataContentText3);
		Dictionary<string,string> v3 = reader3.ReadDictionary();
		string logger = string.Empty;
		
		foreach (KeyValuePair<string,string> item in v2) {
			
			// This key keeps its base value.
			if (item.Key.Equals("landingcompetition")) continue;
			if (v1.ContainsKey(item.Key))
			{
				string a = v1[item.Key];
				string b = v2[item.Key];
				if (!a.Equals(b))
				{
					// Throws if the Italian dictionary lacks a key found in both of the other two.
					string log = string.Format("{4} {0} f18:{1} EL:{2} ITA:{3}",item.Key, b, a, v3[item.Key],filename);
					Debug.Log(log);
					logger += log + "\n";
					v1.Remove(item.Key);
					v1.Add(item.Key, b);
				}
			}
		}
		string s3 = string.Empty;
		foreach (KeyValuePair<string,string> item in v1) {
			// Escaping newlines keeps each entry on a single key=value line.
			s3 += item.Key + "=" + item.Value.Replace("\n","\\n") +"\n";
		}
		
		
		File.WriteAllText("LANGUAGE_"+filename,s3);
		File.WriteAllText("LOGGER"+filename,logger);
		Test2(filename);
	}
	
	void Test2(string filename)
	{
		TextAsset languageDataContentText3;
		languageDataContentText3 = (TextAsset) Resources.Load("Italian");
		ByteReader reader3 = new ByteReader (languageDataContentText3);
		Dictionary<string,string> v3 = reader3.ReadDictionary();
		TextAsset languageDataContentText;
		languageDataContentText = (TextAsset) Resources.Load(filename);
		ByteReader reader = new ByteReader (languageDataContentText);
		Dictionary<string,string> v1 = reader.ReadDictionary();
		string logger = string.Empty;
		foreach (KeyValuePair<string,string> item in v3) {
			if (! v1.ContainsKey(item.Key))
			{
				Debug.LogWarning(filename + " non contiene " + item.Key);
			}		
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
