/*
 * Shows BlurCamera.captured on UI textures and each frame sets their uvRect to the widget's
 * viewport rectangle, so the blurred screen lines up behind it.
 */
using UnityEngine;

public class BlurMapper : MonoBehaviour {
	public UITexture text;
	public UITexture[] texts;
	public Camera uiCamera;
	Vector3 lastPosition;

	// Use this for initialization
	void Start () {
		text.mainTexture=BlurCamera.captured;
		foreach(UITexture t in texts)
		{
			t.mainTexture=BlurCamera.captured;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3[] corners=text.worldCorners;
		// Opposite corners give the rectangle's origin and size in 0–1 viewport units.
		Vector3 p1=uiCamera.WorldToViewportPoint(corners[0]);
		Vector3 p2=uiCamera.WorldToViewportPoint(corners[2]);
		lastPosition=transform.localPosition;
        text.uvRect=new Rect(p1.x,p1.y,p2.x-p1.x,p2.y-p1.y);
		foreach(UITexture t in texts)
		{
			t.uvRect=text.uvRect;
		}
	}
}
