// Stand-in for NGUI's UIBasicSprite: the base of sprites and textures, keeping the fill amount (0..1).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
