/*
 * Typewriter-style message box. DisplayMessage activates the object and resets the timer. Update
 * then reveals the text at CharsPerSecond once the delay has passed. It plays the AudioSource
 * while characters are still appearing and the game is not paused, and it clears and deactivates
 * the object when the duration ends.
 */
using UnityEngine;

public class MenuMessage : MonoBehaviour
{
	public UILabel Label;
	public UISprite Background;
	string messageText;
	float timeElapsed;
	
	float delay=0;
	float duration;
	float lastTime;
	public float CharsPerSecond=40f;
	
	void Update()
	{
		// Real time is used, so the text keeps advancing when timeScale is 0.
		float timeFrame = Time.realtimeSinceStartup-lastTime;
		lastTime=Time.realtimeSinceStartup;
		
		timeElapsed+=timeFrame;
		if(timeElapsed>=delay)
		{
			if(timeElapsed<duration)
			{
				int numchars = messageText.Length;
				// The count is measured from the end of the delay; at 40 chars per second, 0.5 s
				// after the delay 20 characters show, or the whole text if it is shorter.
				if(Mathf.FloorToInt((timeElapsed-delay)*CharsPerSecond)<numchars)
				{
					numchars = Mathf.FloorToInt((timeElapsed-delay)*CharsPerSecond);
					
					if(!Master.Paused)
					{
						if(!transform.GetComponent<AudioSource>().isPlaying)
							transform.GetComponent<AudioSource>().Play();
					}else{
						
						if(transform.GetComponent<AudioSource>().isPlaying)
							transform.GetComponent<AudioSource>().Stop();
					}
					
				}else if(transform.GetComponent<AudioSource>().isPlaying)
				{
					transform.GetComponent<AudioSource>().Stop();
				}
				
				if(numchars>0)
				{
						Label.text=messageText.Substring(0,numchars);
				}
			}else{
				
				Label.text=string.Empty;
				
				gameObject.SetActive(false);
			}
		}
	}
	
	public void DisplayMessage(string messageText, float duration)
	{
		gameObject.SetActive(true);
		
		lastTime=Time.realtimeSinceStartup;
		
		timeElapsed=0;
		
		delay=0;
		
		this.messageText=messageText;
		// A duration of zero or less becomes 2000 seconds, which in practice keeps the message up.
		this.duration=duration>0?duration:2000;
		Label.text=string.Empty;
	}
	
	public void DisplayMessage(string messageText, float duration, float delay)
	{
		gameObject.SetActive(true);
		
		lastTime=Time.realtimeSinceStartup;
		
		timeElapsed=0;
		
		this.delay=delay;
		
		this.messageText=messageText;
		// The duration counts from the end of the delay; a duration of 3 with a delay of 1 hides
		// the message 4 s after the call.
		this.duration=duration>0 ? (duration+delay) : 2000;
		Label.text=string.Empty;
	}
}
