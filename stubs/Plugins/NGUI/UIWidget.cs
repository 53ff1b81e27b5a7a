// Stand-in for NGUI's UIWidget: keeps color (alpha in its a), size and the rectangle's world corners; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	int mWidth = 100;
	int mHeight = 100;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = System.Math.Max(0, value); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = System.Math.Max(0, value); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Bottom-left, top-left, top-right, bottom-right of the widget's rectangle (centred on its transform), in world space.
	public Vector3[] worldCorners
	{
		get
		{
			float x = mWidth * 0.5f;
			float y = mHeight * 0.5f;
			Transform t = transform;
			return new Vector3[]
			{
				t.TransformPoint(new Vector3(-x, -y, 0f)),
				t.TransformPoint(new Vector3(-x, y, 0f)),
				t.TransformPoint(new Vector3(x, y, 0f)),
				t.TransformPoint(new Vector3(x, -y, 0f)),
			};
		}
	}

	// Snaps the local position to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}
