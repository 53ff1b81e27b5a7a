/*
 * Plays voice clips loaded from Resources under "Audio/<name>" through one AudioSource, holding at
 * most one pending message in SecondaryMessage. Update runs only while the component is enabled:
 * when the current clip ends it plays the pending message, or disables itself if there is none.
 */
using UnityEngine;

public class AudioRadio : MonoBehaviour 
{

	AudioSource audioSource;
	[HideInInspector]
	public string SecondaryMessage = string.Empty;
	string[] OkMessages = new string[]{ "ok1", "ok2",  "ok3",  "ok4" };

	void Start ()
    {
		audioSource = GetComponent<AudioSource>();
		// The volume is set once here, so a muted radio still plays clips silently and the
		// queueing logic behaves the same.
		audioSource.volume = BackgroundMusicManager.AudioRadioEnabled ? 1 : 0;
	}
	
	void Update ()
    {
        if (!audioSource.isPlaying)
        {
            if (string.IsNullOrEmpty(SecondaryMessage))
            {
                // Disabled until AddAudioOkMessage or AddAudioMessage re-enables it, so nothing
                // polls while idle.
                enabled = false;
            }
            else
            {
                audioSource.clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", SecondaryMessage));
                audioSource.Play();
                SecondaryMessage = string.Empty;
            }

        }
	}

	public void AddAudioOkMessage ()
    {
		if (Master.GameState != eGameState.PLAYING) return;
        // The int overload of Random.Range excludes its upper bound, so the index is 0 to 3.
        string msg = OkMessages[Random.Range(0, OkMessages.Length)];

        // An ok message is dropped, not queued, while another clip is playing.
        if (!audioSource.isPlaying)
        {
			Debug.Log("Play audio:"+string.Format("Audio/{0}", msg));
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", msg));
            GetComponent<AudioSource>().Play();
            enabled = true;
        }
    }

    public void AddAudioMessage(string message)
    {
		if (audioSource.isPlaying)
		{
			// This overwrites any earlier pending message, so only the latest one is kept.
			SecondaryMessage = message;
		}
		else
		{
			Debug.Log("Play audio:"+string.Format("Audio/{0}", message));
			audioSource.clip =  (AudioClip)Resources.Load(string.Format("Audio/{0}", message));
            audioSource.Play();   
			enabled = true;
        }	
    }
}
