// Stand-in for NGUI's ByteReader: reads a text asset's lines and parses "key = value" lines into a dictionary.
using System.Collections.Generic;
using UnityEngine;

public class ByteReader
{
	string[] mLines;
	int mNext;

	public ByteReader(TextAsset asset)
	{
		string text = asset.text ?? string.Empty;
		if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
		mLines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
	}

	bool canRead
	{
		get { return mNext < mLines.Length; }
	}

	// The next line, or null at the end.
	string ReadLine()
	{
		return mNext < mLines.Length ? mLines[mNext++] : null;
	}

	// Every remaining "key = value" line, both sides trimmed and a written "\n" in the value turned into a line break.
	// Blank lines, "//" comments and lines without '=' are skipped; a key given twice keeps its last value.
	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		while (canRead)
		{
			string line = ReadLine().Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			string key = line.Substring(0, eq).Trim();
			if (key.Length == 0) continue;
			dict[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}
}
