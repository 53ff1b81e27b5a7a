/*
 * Fades a UIPanel's alpha linearly over timeToFade seconds of real time, from 1 to 0, or from 0 to
 * 1 when inverse is set. At the end it sends AtEndTargetMessage to AtEndTargetObject if both are
 * set. An inverse panel starts inactive, and when autoStart is set, enabling it restarts the fade.
 */
using UnityEngine;

public class PanelSimpleFade : MonoBehaviour {

	public float timeToFade=1.0f;
	public bool inverse=false;
	public bool autoStart=true;

	public GameObject AtEndTargetObject;
	public string AtEndTargetMessage;

	private UIPanel panel;
	private bool started;

	private float startTime;

	// Use this for initialization
	void Awake ()
	{
		panel = GetComponent<UIPanel>();
		panel.alpha = (inverse?0:1);
		if(inverse)
		{
			gameObject.SetActive(false);
		}
	}

	void OnEnable()
	{
		if(autoStart)
		{
			StartFade();
		}
	}

	// Use this for initialization
	void Start () 
	{
		if(autoStart)
		{
			StartFade();
		}
	}

	public void StartFade()
	{
		panel.alpha = (inverse?0:1);
		started = true;
		startTime=Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update ()
	{
		if(!started)return;
		// Realtime keeps the fade running when Time.timeScale is zero. For example, 0.5 seconds
		// into a 1-second fade gives 0.5.
		float time = Mathf.Clamp01((Time.realtimeSinceStartup-startTime)/timeToFade);
		panel.alpha = (inverse?time:1-time);
		if(time==1.0f)
		{
			if(AtEndTargetObject!=null && !string.IsNullOrEmpty(AtEndTargetMessage))
			{
				AtEndTargetObject.SendMessage(AtEndTargetMessage,SendMessageOptions.DontRequireReceiver);
			}
			started = false;
		}
	}
}
