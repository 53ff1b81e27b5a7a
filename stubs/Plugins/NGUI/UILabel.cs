// Stand-in for NGUI's UILabel: keeps its text and wraps text to its width with a fixed character width (half the font size); draws nothing.
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
	public int fontSize = 16;
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}

	// Breaks the text into lines at spaces so no line is wider than the label; a word longer than a line is cut.
	// Returns whether all the lines fit in the label's height (one line is fontSize high).
	public bool Wrap(string text, out string final)
	{
		if (string.IsNullOrEmpty(text))
		{
			final = string.Empty;
			return true;
		}
		int perLine = System.Math.Max(1, Mathf.FloorToInt(width / (fontSize * 0.5f)));
		StringBuilder sb = new StringBuilder();
		int lines = 0;
		string[] paragraphs = text.Replace("\r", string.Empty).Split('\n');
		for (int p = 0; p < paragraphs.Length; p++)
		{
			if (p > 0) sb.Append('\n');
			lines++;
			int lineLength = 0;
			string[] words = paragraphs[p].Split(' ');
			for (int w = 0; w < words.Length; w++)
			{
				string word = words[w];
				if (lineLength > 0)
				{
					if (lineLength + 1 + word.Length <= perLine)
					{
						sb.Append(' ');
						lineLength++;
					}
					else
					{
						sb.Append('\n');
						lines++;
						lineLength = 0;
					}
				}
				while (word.Length > perLine)
				{
					sb.Append(word, 0, perLine);
					sb.Append('\n');
					lines++;
					word = word.Substring(perLine);
				}
				sb.Append(word);
				lineLength += word.Length;
			}
		}
		final = sb.ToString();
		return lines * fontSize <= height;
	}
}
