/*
 * Drives a rain particle effect that follows the active aircraft while it flies below the clouds.
 * Random thunder runs during rain. The shared instance and IsRaining let other code find the
 * effect and check whether it is raining.
 */
using UnityEngine;

public class RainFollow : MonoBehaviour
{

    public float AngleForVelocity = 45f;
    public bool Storm;
    public AudioSource ThunderAudio;


    protected bool thunder = false;
    protected float thunderTime = 0;
    [HideInInspector] public bool IsRaining = false;

    public static RainFollow instance;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

        // Rain is active within 800 units above the cloud base and anywhere below it. For example,
        // with a base of 1000, any altitude under 1800 counts.
        if (Level.ActiveLevel.ActiveAircraft.transform.position.y < Master.currentPlayBox.weather.CloudsBase + 800f)
        {
            if (GetComponent<ParticleSystem>().isStopped)
            {
                GetComponent<ParticleSystem>().Play();
                // Int Random.Range excludes its upper bound, so the first thunder comes 6 to 14
                // whole seconds after rain starts.
                Invoke("startThunder", (float)Random.Range(6, 15));
            }

            IsRaining = true;
            if (GetComponent<AudioSource>() && (GetComponent<AudioSource>().isPlaying == false))
            {
                GetComponent<AudioSource>().Play();
            }

            // Places the emitter 50 units above the aircraft and 30 units ahead at zero speed,
            // plus 30 more for every 150 of speed. At speed 150, that is 60 units ahead.
            transform.position = Level.ActiveLevel.ActiveAircraft.transform.position + Vector3.up * 50 + Level.ActiveLevel.ActiveAircraft.transform.forward * (30 + (((float)StateManager.ActiveStateManager.Speed / 150f) * 30));
            // Tilts the rain with velocity. At velocity 150 and AngleForVelocity 45, the pitch is
            // 135 degrees. The extra tilt is capped at 90 degrees.
            transform.eulerAngles = new Vector3(90F + Mathf.Min(90, Level.ActiveLevel.ActiveAircraft.Velocita / 150F * AngleForVelocity), Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y, 0);
        }
        else
        {
            if (GetComponent<ParticleSystem>().isPlaying)
            {
                GetComponent<ParticleSystem>().Stop();
                // Cancels any scheduled thunder when rain stops, so it does not fire outside rain.
                CancelInvoke();
                if (thunder)
                {
                    thunder = false;
                }
            }

            IsRaining = false;
            if (GetComponent<AudioSource>() && (GetComponent<AudioSource>().isPlaying == true))
            {
                GetComponent<AudioSource>().Stop();
            }
        }


        // Each thunder lasts 0.5 to 0.8 seconds. The next one is then scheduled 6 to 14 seconds
        // later, and the cycle repeats while it rains.
        if (thunder == true)
        {
            thunderTime -= Time.deltaTime;

            if (thunderTime < 0)
            {
                thunder = false;
                Invoke("startThunder", (float)Random.Range(6, 15));
            }
            else
            {
                float randomLum = Random.Range(0f, 1f);
            }
        }
    }

    void startThunder()
    {
        if (ThunderAudio != null)
        {
            // Only about one thunder in five plays the sound.
            if (Random.value > 0.8f)
            {
                ThunderAudio.Play();
            }
        }
        thunder = true;
        thunderTime = Random.Range(0.5f, 0.8f);

    }
}
