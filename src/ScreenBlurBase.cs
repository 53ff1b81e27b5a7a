using UnityEngine;
using System.Collections;

/// <summary>
/// Blurred copy of what a camera shows, used as the background of the menus over the flight. When
/// enabled it takes the camera (InitCamera), renders one frame at a quarter of the screen size,
/// blurs it on the CPU and shows it on the UITexture it sits on, if any; then DoAtEnd tells the
/// views above with "endblur" and the component switches itself off until enabled again.
/// </summary>
public class ScreenBlurBase : MonoBehaviour
{
	public Camera sourceCamera;

	// Passate della sfocatura.
	private const int blurPasses = 3;

	private Texture2D blurredTexture;

	void OnEnable()
	{
		InitCamera();
		StartCoroutine(Blur());
	}

	protected virtual void InitCamera()
	{
	}

	IEnumerator Blur()
	{
		yield return new WaitForEndOfFrame();

		if (sourceCamera != null)
		{
			int width = Mathf.Max(Screen.width / 4, 3);
			int height = Mathf.Max(Screen.height / 4, 3);

			RenderTexture renderTexture = new RenderTexture(width, height, 24);
			RenderTexture previousTarget = sourceCamera.targetTexture;
			sourceCamera.targetTexture = renderTexture;
			sourceCamera.Render();
			sourceCamera.targetTexture = previousTarget;

			Texture2D captured = new Texture2D(width, height, TextureFormat.RGB24, false);
			RenderTexture.active = renderTexture;
			captured.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			captured.Apply();
			RenderTexture.active = null;

			Color32[] colors = captured.GetPixels32();
			for (int pass = 0; pass < blurPasses; pass++)
			{
				colors = BlurPass(colors, width, height);
			}
			captured.SetPixels32(colors);
			captured.Apply();

			blurredTexture = captured;

			UITexture uiTexture = GetComponent<UITexture>();
			if (uiTexture != null)
			{
				uiTexture.mainTexture = blurredTexture;
			}
		}

		DoAtEnd();
	}

	/// <summary>
	/// Each inner pixel becomes twice itself plus its four neighbours over 6, read from the
	/// unblurred pass; the border keeps its colour.
	/// </summary>
	private static Color32[] BlurPass(Color32[] source, int width, int height)
	{
		Color32[] result = (Color32[])source.Clone();
		for (int y = 1; y < height - 1; y++)
		{
			for (int x = 1; x < width - 1; x++)
			{
				int i = y * width + x;
				int r = (source[i].r << 1) + source[i + 1].r + source[i - 1].r + source[i + width].r + source[i - width].r;
				int g = (source[i].g << 1) + source[i + 1].g + source[i - 1].g + source[i + width].g + source[i - width].g;
				int b = (source[i].b << 1) + source[i + 1].b + source[i - 1].b + source[i + width].b + source[i - width].b;
				result[i] = new Color32((byte)(r / 6), (byte)(g / 6), (byte)(b / 6), 255);
			}
		}
		return result;
	}

	/// <summary>
	/// "endblur" goes to this object and every parent, so the view holding the background can keep
	/// the texture.
	/// </summary>
	protected virtual void DoAtEnd()
	{
		Transform current = transform;
		while (current != null)
		{
			current.gameObject.SendMessage("endblur", SendMessageOptions.DontRequireReceiver);
			current = current.parent;
		}
		enabled = false;
	}

	/// <summary>
	/// The last blurred frame; null until one has been made.
	/// </summary>
	public Texture GetBlurredTexture()
	{
		return blurredTexture;
	}
}
