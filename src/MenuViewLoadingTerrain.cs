/*
 * Loading-screen view. On init it stops the radio audio if it is playing, requests a banner and
 * pauses the game. It widens a bar as progress is reported, and on completion either enters the
 * InGame view and starts the mission or resumes one already started.
 */
using UnityEngine;

public class MenuViewLoadingTerrain : MenuView, IUpdateProgress {

    public UITexture Background;
    public UISprite ProgressBar;

    public override void InitView()
    {
        base.InitView();

        if ( Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().GetComponent<AudioSource>().isPlaying)
            Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().GetComponent<AudioSource>().Stop(); 

        iAD.LoadBannerIfNeeded("banner_load_level");

        Master.Paused = true;
    }

    public void UpdateProgress(float complete)
    {
        // Full width is 800 and height stays 11, so a progress of 0.5 gives a width of 400.
        ProgressBar.SetDimensions( Mathf.FloorToInt(800*complete),11);
    }

    public void Completed()
    {
        if (!Level.ActiveLevel.Started)
        {
            MenuMaster.instance.LoadViewImmediate("InGame");
            Level.ActiveLevel.StartMission();
        }
        else
        {
            Level.ActiveLevel.SetResumed();
        }
    }
	

}
