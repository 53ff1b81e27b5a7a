/*
 * Renders its camera once into a half-resolution texture and copies that into the shared captured
 * texture. It softens the copy with one in-place blur pass, waits a frame and turns the camera
 * off. The static fields let other scripts reach the result.
 */
using UnityEngine;
using System.Collections;

public class BlurCamera : MonoBehaviour {

	public static RenderTexture renderTexture;
	public static BlurCamera instance;
	public static Texture2D captured;

	int width;
	int heigt;

	void Awake()
	{
		// Integer division runs first, so a 1023-pixel width gives 1023/4*2 = 510.
		width=Screen.width/4*2;
		heigt=Screen.height/4*2;

		renderTexture=new RenderTexture(width,heigt,24);
		renderTexture.filterMode=FilterMode.Bilinear;
		captured=new Texture2D(width,heigt,TextureFormat.RGB24,false);
		captured.filterMode=FilterMode.Bilinear;
		GetComponent<Camera>().targetTexture=renderTexture;

		instance=this;
	}
	
	public void startCapture()
	{
		GetComponent<Camera>().enabled=true;
		StartCoroutine(blurEffect());
	}
	
	IEnumerator blurEffect()
	{
		float start=Time.realtimeSinceStartup;
		
		Debug.Log("Start grabing for bluer");
		this.GetComponent<Camera>().Render();
		RenderTexture.active=renderTexture;
		captured.ReadPixels(new Rect(0,0,width,heigt),0,0);
		captured.Apply();
		RenderTexture.active=null;
		Color32[] colors=captured.GetPixels32();
		int pos=0;
			
		// Each inner pixel becomes twice itself plus its four neighbours, divided by 6. Edge rows
		// and columns are skipped so x±1 and x±width stay inside the array. Because the pass is in
		// place, left and upper neighbours are already blurred.
		for(int times=0;times<1;times++)
		{
			pos=0;
					
			for(int y=1;y<heigt-1;y++)
			{
				pos+=width;
				for(int x=pos+1;x<pos+width-1;x++)
				{
					int r=(colors[x].r<<1)+colors[x+1].r+colors[x-1].r+
							colors[x+width].r+colors[x-width].r;
					int g=(colors[x].g<<1)+colors[x+1].g+colors[x-1].g+
							colors[x+width].g+colors[x-width].g;
					int b=(colors[x].b<<1)+colors[x+1].b+colors[x-1].b+
							colors[x+width].b+colors[x-width].b;
		
					colors[x]=new Color32((byte)(r/6),(byte)(g/6),(byte)(b/6),1);
				}
			}
			captured.SetPixels32(colors);
			captured.Apply();		
			Debug.Log("Time:"+(Time.realtimeSinceStartup-start));
			yield return null;
		}
		
        GetComponent<Camera>().enabled=false;
	}
}
