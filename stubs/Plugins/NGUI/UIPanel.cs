// Stand-in for NGUI's UIPanel: keeps the panel's alpha (0..1), which its widgets would be drawn with; draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
