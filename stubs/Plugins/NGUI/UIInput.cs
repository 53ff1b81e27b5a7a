// Stand-in for NGUI's UIInput: keeps the typed text; every change runs onChange with UIInput.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = string.Empty;

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? string.Empty;
			if (mValue == v) return;
			mValue = v;
			UIInput previous = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = previous;
			}
		}
	}
}
