/*
 * Start screen shown before a mission. InitView shows the stored loading texture as the
 * background, or enables the blur component when none is stored. StartLevel calibrates input,
 * starts the level's mission and resumes input.
 */
using UnityEngine;

public class MenuViewStart : MenuView
{
    public UITexture Background;
    public GameObject Settings;
    public UISlider SldControls;
    public UISlider SldMode;
    public UILabel LblDescription;
    public UILabel LblText;
    public UILabel LblText1;
    public UILabel LblText2;
    public UISprite SprMeteo;
    bool started = false;
    void Start()
    {
    }
    public override void InitView()
    {
        base.InitView();
        if (Master.LoadingTexture != null)
        {
            Background.mainTexture = Master.LoadingTexture;
        }
        else
        {
            Background.GetComponent<ScreenBlurInGame>().enabled = true;
        }
    }

    void endblur()
    {
        // Stores the background texture so that later InitView calls reuse it instead of enabling
        // the blur again.
        Master.LoadingTexture = Background.mainTexture;
    }

    public void StartLevel()
    {
        // Only the first call starts the mission: a second StartMission would add the controls twice.
        if (!started)
        {
            started = true;
            InputManager.ActiveInputManager.SetCalibration();
            Level.ActiveLevel.StartMission();
            InputManager.ActiveInputManager.SetResumed();
        }
    }
}
