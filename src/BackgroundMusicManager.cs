using UnityEngine;

/// <summary>
/// Background music of the menus and flights, and the player's sound settings. The tracks are the
/// AudioClips Resources/Music/&lt;number&gt;; FadeToMusic(n) fades the playing track out and track n
/// in, Stop fades the music out. One object, kept across scenes, is made on first use and plays
/// them on its looping AudioSource. The fades run on real time, since the game freezes
/// Time.timeScale while levels load and on pause. The settings are kept in PlayerPrefs: SoundOn
/// (all sound, through the AudioListener volume), MusicEnabled and MusicVolume (music only) and
/// AudioRadioEnabled (the radio messages of AudioRadio).
/// </summary>
public class BackgroundMusicManager : MonoBehaviour
{
	/// <summary>
	/// Fade level change per second: a fade takes 2 s.
	/// </summary>
	private const float FadeSpeed = 0.5f;

	private static BackgroundMusicManager instance;

	private AudioSource source;
	private BackgroundMusicManagerState state = BackgroundMusicManagerState.Stopped;
	private int currentMusic = -1;
	private int nextMusic = -1;
	private float fadeLevel;
	private float lastRealTime;

	public static bool SoundOn
	{
		get { return PlayerPrefs.GetString("SoundOn", "1") == "1"; }
		set
		{
			PlayerPrefs.SetString("SoundOn", value ? "1" : "0");
			AudioListener.volume = value ? 1f : 0f;
		}
	}

	public static bool MusicEnabled
	{
		get { return PlayerPrefs.GetString("MusicEnabled", "1") == "1"; }
		set { PlayerPrefs.SetString("MusicEnabled", value ? "1" : "0"); }
	}

	public static float MusicVolume
	{
		get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
		set { PlayerPrefs.SetFloat("MusicVolume", value); }
	}

	public static bool AudioRadioEnabled
	{
		get { return PlayerPrefs.GetString("AudioRadioEnabled", "1") == "1"; }
		set { PlayerPrefs.SetString("AudioRadioEnabled", value ? "1" : "0"); }
	}

	private static BackgroundMusicManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("BackgroundMusicManager").AddComponent<BackgroundMusicManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Fades to track index. Asking for the track already playing changes nothing; with the music
	/// off the track is changed silently.
	/// </summary>
	public static void FadeToMusic(int index)
	{
		BackgroundMusicManager manager = Instance;
		if (index == manager.currentMusic && (manager.state == BackgroundMusicManagerState.FadeIn
		    || manager.state == BackgroundMusicManagerState.Playing || manager.state == BackgroundMusicManagerState.FadeToMute
		    || manager.state == BackgroundMusicManagerState.Muted))
		{
			return;
		}
		manager.nextMusic = index;
		if (manager.state == BackgroundMusicManagerState.Stopped || manager.state == BackgroundMusicManagerState.Muted)
		{
			manager.playNext();
		}
		else
		{
			manager.state = BackgroundMusicManagerState.FadeToOtherClip;
		}
	}

	public static void Stop()
	{
		BackgroundMusicManager manager = Instance;
		if (manager.state == BackgroundMusicManagerState.Muted)
		{
			manager.source.Stop();
			manager.state = BackgroundMusicManagerState.Stopped;
		}
		else if (manager.state != BackgroundMusicManagerState.Stopped)
		{
			manager.state = BackgroundMusicManagerState.FadeToStop;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		source = gameObject.AddComponent<AudioSource>();
		source.volume = 0f;
		AudioListener.volume = SoundOn ? 1f : 0f;
		lastRealTime = Time.realtimeSinceStartup;
	}

	private void playNext()
	{
		currentMusic = nextMusic;
		source.clip = Resources.Load("Music/" + currentMusic) as AudioClip;
		source.Play();
		fadeLevel = 0f;
		state = MusicEnabled ? BackgroundMusicManagerState.FadeIn : BackgroundMusicManagerState.Muted;
	}

	void Update()
	{
		float deltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
		float fade = FadeSpeed * deltaTime;

		switch (state)
		{
			case BackgroundMusicManagerState.FadeIn:
				fadeLevel = Mathf.Min(1f, fadeLevel + fade);
				if (!MusicEnabled)
				{
					state = BackgroundMusicManagerState.FadeToMute;
				}
				else if (fadeLevel == 1f)
				{
					state = BackgroundMusicManagerState.Playing;
				}
				break;
			case BackgroundMusicManagerState.Playing:
				if (!MusicEnabled)
				{
					state = BackgroundMusicManagerState.FadeToMute;
				}
				break;
			case BackgroundMusicManagerState.FadeToMute:
				fadeLevel = Mathf.Max(0f, fadeLevel - fade);
				if (MusicEnabled)
				{
					state = BackgroundMusicManagerState.FadeIn;
				}
				else if (fadeLevel == 0f)
				{
					state = BackgroundMusicManagerState.Muted;
				}
				break;
			case BackgroundMusicManagerState.Muted:
				if (MusicEnabled)
				{
					state = BackgroundMusicManagerState.FadeIn;
				}
				break;
			case BackgroundMusicManagerState.FadeToOtherClip:
				fadeLevel = Mathf.Max(0f, fadeLevel - fade);
				if (fadeLevel == 0f)
				{
					playNext();
				}
				break;
			case BackgroundMusicManagerState.FadeToStop:
				fadeLevel = Mathf.Max(0f, fadeLevel - fade);
				if (fadeLevel == 0f)
				{
					source.Stop();
					state = BackgroundMusicManagerState.Stopped;
				}
				break;
		}

		source.volume = fadeLevel * MusicVolume;
		// The track loops: it starts again when it ends, unless the music has been stopped.
		if (state != BackgroundMusicManagerState.Stopped && source.clip != null && !source.isPlaying)
		{
			source.Play();
		}
	}
}
