// Stand-in for NGUI's UIToggle: a checkbox or, with a group number, one option of a group where checking one unchecks the others; every change runs onChange with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public static UIToggle current;

	// Enabled toggles, searched for the other members of a group.
	static List<UIToggle> mEnabled = new List<UIToggle>();

	public int group = 0;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set { Set(value); }
	}

	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}

	void OnEnable()
	{
		if (!mEnabled.Contains(this)) mEnabled.Add(this);
	}

	void OnDisable()
	{
		mEnabled.Remove(this);
	}

	// A click flips the toggle; a checked group member stays checked unless the group may have none.
	protected virtual void OnClick()
	{
		if (!enabled) return;
		if (mValue && group != 0 && !optionCanBeNone) return;
		value = !mValue;
	}

	void Set(bool state)
	{
		if (mValue == state) return;
		if (state && group != 0)
		{
			UIToggle[] others = mEnabled.ToArray();
			for (int i = 0; i < others.Length; i++)
			{
				UIToggle other = others[i];
				if (other != null && other != this && other.group == group && other.mValue) other.Set(false);
			}
		}
		mValue = state;
		UIToggle previous = current;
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
