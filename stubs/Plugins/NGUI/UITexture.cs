// Stand-in for NGUI's UITexture: keeps its texture, material and UV rectangle; draws nothing.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	Material mMaterial;

	// Created on first use when none was set.
	public Material material
	{
		get
		{
			if (mMaterial == null) mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMaterial;
		}
		set { mMaterial = value; }
	}

	// Sizes the widget to the texture's pixels.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
	}
}
