/*
 * Shows an airport's title and puts a pin on a square map texture. The map is either set at once
 * at mapSizeEnd or zoomed from mapSizeStart over mapZoomTime. The airport is kept as Mercator
 * coordinates normalized to the map size, and every step places the pin from those plus the
 * texture's current size and offset.
 */
using UnityEngine;
using System.Collections;

public class MenuMapManager : MonoBehaviour {

	public UIWidget pin;
	public UIWidget texture;
	public UILabelWriter airportTitle;
	private float longitudeNormalized;
	private float latitudeNormalized;
	private float pinMargin;
	
	public float mapSizeStart=450;
	public float mapSizeEnd=1200;
	public float mapZoomTime=1;
	
	public void initFromAirport(string ScenarioName,RW_Airport airport,bool animated)
	{	
		if(string.IsNullOrEmpty(ScenarioName))
		{
			airportTitle.setText(airport.Name,animated);
		}else
		{
			airportTitle.setText(ScenarioName+" - "+airport.Name,animated);
		}
		// Longitude/360 gives -0.5..0.5 around the centre. Latitude uses Mercator y =
		// ln((1+s)/(1-s))/4π with s the sine, and the outer ±0.5 cancel, so the equator gives 0.
		longitudeNormalized=(float)airport.Longitude/360f;
		float y=Mathf.Sin(((float)airport.Latitude)*0.017453292f);
		latitudeNormalized=-(0.5f - Mathf.Log((1+y)/(1-y))/(4*Mathf.PI))+0.5f;
		
		if(animated)
		{
			this.texture.height=(int)mapSizeStart;
			this.texture.width=(int)mapSizeStart;
			this.texture.transform.localPosition=Vector3.zero;
			this.pin.transform.localPosition=new Vector3(longitudeNormalized*this.texture.width,
				latitudeNormalized*this.texture.height+pinMargin,0)+this.texture.transform.localPosition;
			
			this.StartCoroutine("animMap");
		}else
		{
			StopCoroutine("animMap");
			this.texture.height=(int)mapSizeEnd;
			this.texture.width=(int)mapSizeEnd;
			// The map slides opposite the airport, but by at most 30% of its size sideways and 23%
			// vertically. At size 1200 and longitude 180, the offset -600 is clamped to -360.
			var posX=Mathf.Clamp(-longitudeNormalized*mapSizeEnd,-mapSizeEnd*0.3f,mapSizeEnd*0.3f);
			var posY=Mathf.Clamp(-latitudeNormalized*mapSizeEnd,-mapSizeEnd*0.23f,mapSizeEnd*0.23f);
            this.texture.transform.localPosition=new Vector3(posX,posY,0f);
			this.pin.transform.localPosition=new Vector3(longitudeNormalized*this.texture.width,
				latitudeNormalized*this.texture.height+pinMargin,0)+this.texture.transform.localPosition;
		}
	}
	
	private IEnumerator animMap()
	{
		var time=Time.realtimeSinceStartup;
		var basePos=0f;
		while(basePos<1)
		{
			basePos=Mathf.Clamp01((Time.realtimeSinceStartup-time)/mapZoomTime);
			var pos=Mathf.SmoothStep(0,1,basePos);
		
			var zoom=Mathf.Lerp(mapSizeStart,mapSizeEnd,pos);
			
			this.texture.height=(int)zoom;
			this.texture.width=(int)zoom;

			// Panning is scaled by SmoothStep of the already smoothed progress, so it lags the
			// zoom and catches up at the end.
			var posX=Mathf.Clamp(-longitudeNormalized*zoom*Mathf.SmoothStep(0,1,pos),-zoom*0.3f,zoom*0.3f);
			var posY=Mathf.Clamp(-latitudeNormalized*zoom*Mathf.SmoothStep(0,1,pos),-zoom*0.23f,zoom*0.23f);			
			this.texture.transform.localPosition=new Vector3(posX,posY,0f);
			this.pin.transform.localPosition=new Vector3(longitudeNormalized*this.texture.width,
				latitudeNormalized*this.texture.height+pinMargin,0)+this.texture.transform.localPosition;
			yield return new WaitForSeconds(1/30f);
		}		
		yield return null;
	}
}
