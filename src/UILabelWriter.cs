using UnityEngine;

/// <summary>
/// Writes the text of the UILabel on the same object, either at once or typed out letter by letter
/// at CharsPerSecond. It counts real time, so it also types while the game is paused, and it goes
/// on from where it was when its object is switched off and on again.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class UILabelWriter : MonoBehaviour {

	public float CharsPerSecond = 100f;

	private UILabel label;
	private string fullText = string.Empty;
	private bool writing;
	private float startTime;

	public void setText(string text)
	{
		setText(text, true);
	}

	public void setText(string text, bool animated)
	{
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}

		fullText = text;
		writing = animated;
		if (animated)
		{
			startTime = Time.realtimeSinceStartup;
			label.text = string.Empty;
		}
		else
		{
			label.text = text;
		}
	}

	void Update()
	{
		if (!writing)
		{
			return;
		}

		int length = Mathf.FloorToInt((Time.realtimeSinceStartup - startTime) * CharsPerSecond);
		if (length >= fullText.Length)
		{
			label.text = fullText;
			writing = false;
			return;
		}

		// A "[...]" markup tag (colour, bold) is written whole, never cut in the middle.
		if (length > 0)
		{
			int open = fullText.LastIndexOf('[', length - 1);
			int close = (open >= 0) ? fullText.IndexOf(']', open) : -1;
			if (close >= length)
			{
				length = close + 1;
			}
		}
		label.text = fullText.Substring(0, length);
	}
}
