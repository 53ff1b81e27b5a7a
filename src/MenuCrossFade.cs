/*
 * Fades its own panel in two phases, sending Target CrossFadeMiddle between them and CrossFadeEnd
 * after. In ModeIn a visible panel dips and comes back. Otherwise the panel is shown, faded up,
 * then faded down and deactivated.
 */
using UnityEngine;

public class MenuCrossFade : MonoBehaviour {

	public GameObject Target;
	public bool ModeIn;
	
	private int step;
	private UIPanel panel;
	private float lastrealtime;
	public void CrossFade()
	{
		lastrealtime=Time.realtimeSinceStartup;
		step=0;		
		panel=this.GetComponent<UIPanel>();
		if(this.ModeIn)
		{
			panel.alpha=1f;
			this.enabled=true;
		}else{
			panel.alpha=0f;
			this.gameObject.SetActive(true);
		}
	}
	
	private void Update () 
	{
		// Realtime deltas keep the fade moving regardless of time scale. Lerp with a delta factor
		// only approaches its goal, so fixed alpha thresholds end each phase.
		var diff=Time.realtimeSinceStartup-lastrealtime;
		lastrealtime=Time.realtimeSinceStartup;
		if(ModeIn)
		{
			if(step==0&&panel!=null)
			{
				
				if(panel.alpha>0.3f)
				{
					panel.alpha=Mathf.Lerp(panel.alpha,0f,diff*10);
				}else
				{
					this.Target.SendMessage("CrossFadeMiddle",SendMessageOptions.DontRequireReceiver);
					step=1;
				}
			}else if(step==1)
			{
				if(panel.alpha<0.9f)
				{
					panel.alpha=Mathf.Lerp(panel.alpha,1f,diff*7);
				}else
				{
					step=2;
					// Snapping after the threshold leaves the alpha exactly at its end value.
					panel.alpha=1;
					this.enabled=false;
					this.Target.SendMessage("CrossFadeEnd",SendMessageOptions.DontRequireReceiver);
				}
			}
		}else
		{
			if(step==0&&panel!=null)
			{	
				if(panel.alpha<0.7f)
				{
					panel.alpha=Mathf.Lerp(panel.alpha,1f,diff*10);
				}else
				{
					this.Target.SendMessage("CrossFadeMiddle",SendMessageOptions.DontRequireReceiver);
					step=1;
				}
			}else if(step==1)
			{
				if(panel.alpha>0.1f)
				{
					panel.alpha=Mathf.Lerp(panel.alpha,0f,diff*7);
				}else
				{
					step=2;
					panel.alpha=0;
					this.gameObject.SetActive(false);
					this.Target.SendMessage("CrossFadeEnd",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
