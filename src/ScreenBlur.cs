/*
 * Points the base blur at the active level's camera, then publishes its blurred texture to
 * Master.blurTexture.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Blur/ScreenBlur")]
public class ScreenBlur : ScreenBlurBase {

	protected override void InitCamera()
	{
		sourceCamera = Level.ActiveLevel.getActiveCamera();
	}

	protected override void DoAtEnd()
	{
		Master.blurTexture = GetBlurredTexture();
		base.DoAtEnd();
	}
}
