/*
 * Reports the device's network reachability to analytics when the intro view starts, then sets
 * global state: a new Master, normal time scale, no screen sleep and the quality settings. While
 * the attached audio plays, the panel fades out. Once the audio stops, the main menu scene loads.
 */
using UnityEngine;

public class MenuViewIntro : MenuView
{
    /// <summary>
    /// Panel alpha, counted down by elapsed seconds while the audio plays: starting at 3.5, it
    /// reaches 1 after 2.5 s and 0 after 3.5 s, so the visible fade happens in the last second.
    /// </summary>
    protected float al = 3.5f;

    public override void InitView()
    {
        
        // The four branches log ONLINE with Offline, Online plus Carrier, Online plus Local, or an
        // unknown value, so each start sends exactly one reachability event.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            RAnalytics.DesignEvents("ONLINE", "Offline", null, null, null);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            RAnalytics.DesignEvents("ONLINE", "Online", "Carrier", null, null);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            RAnalytics.DesignEvents("ONLINE", "Online", "Local", null, null);
        }
        else
        {
            RAnalytics.DesignEvents("ONLINE", "Unknow", null, null, null);
        }

        new Master();
        base.InitView();
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        QualitySet.Init();
    }

    void Update()
    {
        // Once the clip is no longer playing, a large activity spinner is shown and the main menu
        // scene loads. Unused assets are released first only when QualitySet.forceMemoryRelease is
        // set.
        if (!transform.GetComponent<AudioSource>().isPlaying)
        {
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
            Handheld.StartActivityIndicator();
            if (QualitySet.forceMemoryRelease)
                Resources.UnloadUnusedAssets();
            Application.LoadLevel(Master.MainMenuLevelName);
            
        }
        else
        {
            al -= Time.deltaTime;
            GetComponent<UIPanel>().alpha = al;
        }
        
    }

}
