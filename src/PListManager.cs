/*
 * Reads a property-list file as plain text and keeps only key entries whose value is a string.
 * Keys map to their text, and the indexer returns an empty string for unknown keys.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class PListManager{
	private Dictionary<string,string> keys = new Dictionary<string, string> ();
	
	public PListManager(string file){
		string text  =File.ReadAllText (file);
		// Each chunk after a key tag holds one key and its value. For example,
		// "Name</key><string>Foo</string>" splits into "Name</key>" and "Foo", so vals[1] is
		// "Foo".
		string[] items = text.Split (new string[]{"<key>"}, StringSplitOptions.RemoveEmptyEntries);
		foreach(string item in items ){
			if(item.Contains("<string>") && item.Contains("</string>")){
				string key = item.Substring(0, item.IndexOf("</key>"));
				string[] vals =item.Split (new string[]{"<string>","</string>"}, StringSplitOptions.RemoveEmptyEntries);
				if(vals.Length>1){
				string value = vals[1];
				// If a key repeats, the later entry overwrites the earlier one.
				keys[key] =value;
				}
			}
		}
	}

	public string this[String key]{
		get {
			if(!keys.ContainsKey(key))return string.Empty;
			return keys[key];
		}
	}
}
