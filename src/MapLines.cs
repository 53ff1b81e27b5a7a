/*
 * Builds a grid of lines from a prefab when the active map is not polar. One child is created per
 * longitude step and per latitude step, placed where MapManager maps that coordinate on the map.
 * Update keeps line thickness steady on screen by rescaling every line whenever the camera's
 * orthographic size changes. On a polar map the component disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapLines : MonoBehaviour {

	public Camera RefCamera;
	public string ResourceName="mapline";
	public float LineWidth=1f;
	public float SpaceX=10;
	public float SpaceY=10;

	protected List<Transform> hLines=new List<Transform>();
	protected List<Transform> vLines=new List<Transform>();
	protected float lastOrthographicSize;
	
	public void Start()
	{
		// Old children are destroyed first so a repeated Start doesn't stack grids; Destroy takes
		// effect at the end of the frame.
		foreach(Transform t in this.transform)
		{
			GameObject.Destroy(t.gameObject);
		}
		
		if(!MapManager.ActiveMapManager.Polar)
		{
			
			hLines=new List<Transform>();
		
			// With SpaceX 10 this walks longitudes -180 to 170 in 36 steps. A line is made only
			// where the position relative to Map1's scale falls strictly inside -1..1.
			for(int i=0;i<Mathf.FloorToInt(360/SpaceX);i++)
			{
				var relPos=MapManager.ActiveMapManager.CalculateRelativePosition(0,-180+i*SpaceX).x/MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.x;
				if(relPos>-1&&relPos<1)
				{
					GameObject go=(GameObject)Instantiate(Resources.Load(string.Format("Menu/{0}",ResourceName)),this.transform.position+new Vector3(relPos*this.transform.lossyScale.x,0,this.transform.position.z),Quaternion.identity);
					go.transform.parent=this.transform;
					// Local x is 1/Screen.width times the orthographic size, so a given LineWidth
					// keeps roughly the same on-screen thickness when zooming.
					go.transform.localScale=new Vector3(1f/Screen.width*RefCamera.orthographicSize*LineWidth,1f,1f);
					go.GetComponent<Renderer>().enabled=true;
					hLines.Add(go.transform);
				}
			}
			
			vLines=new List<Transform>();
			
			// 180/SpaceY/2 latitude steps: with SpaceY 10 that is 9, covering 0 to 80 north; the
			// next loop mirrors them southward.
			for(int i=0;i<Mathf.FloorToInt(180/SpaceY/2);i++)
			{
				var relPos=MapManager.ActiveMapManager.CalculateRelativePosition(i*SpaceY,0).y/MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.y;
				if(relPos>-1&&relPos<1)
				{
					GameObject go=(GameObject)Instantiate(Resources.Load(string.Format("Menu/{0}",ResourceName)),this.transform.position+new Vector3(0,relPos*this.transform.lossyScale.y,this.transform.position.z),Quaternion.identity);
		            go.transform.parent=this.transform;
		            go.transform.localScale=new Vector3(1f,1f/Screen.height*RefCamera.orthographicSize*LineWidth,1f);
		            go.GetComponent<Renderer>().enabled=true;
					vLines.Add(go.transform);
					
				}
			}
	
			for(int i=0;i<Mathf.FloorToInt(180/SpaceY/2);i++)
			{
				var relPos=MapManager.ActiveMapManager.CalculateRelativePosition(-i*SpaceY,0).y/MapManager.ActiveMapManager.MapMove.Map1.transform.lossyScale.y;
				if(relPos>-1&&relPos<1)
				{
					GameObject go=(GameObject)Instantiate(Resources.Load(string.Format("Menu/{0}",ResourceName)),this.transform.position+new Vector3(0,relPos*this.transform.lossyScale.y,this.transform.position.z),Quaternion.identity);
		            go.transform.parent=this.transform;
		            go.transform.localScale=new Vector3(1f,1f/Screen.height*RefCamera.orthographicSize*LineWidth,1f);
		            go.GetComponent<Renderer>().enabled=true;
		            vLines.Add(go.transform);
				}
			}
			
			this.enabled=true;
		}else
		{
			// Disabling stops Update on polar maps, where no lines were built.
			this.enabled=false;
		}
		
		
		
	}
	
	void Update ()
	{
		// Rescaling only when the size changed avoids touching every line each frame.
		if(RefCamera.orthographicSize!=lastOrthographicSize)
		{
			lastOrthographicSize=RefCamera.orthographicSize;
			foreach(Transform t in hLines)
			{
				t.transform.localScale=new Vector3(1f/Screen.width*RefCamera.orthographicSize*LineWidth,1f,1f);				
			}
			foreach(Transform t in vLines)
			{
				t.transform.localScale=new Vector3(1f,1f/Screen.height*RefCamera.orthographicSize*LineWidth,1f);				
			}
		}
	}
}
