/*
 * Purchase prompt shown in game: it freezes time while open and counts declines in PlayerPrefs.
 * NoThanks increments the count, restores time and returns to the InGame view. Purchase sets the
 * shop view's statics, shows a loading label and loads the main menu scene on a later frame.
 */
using UnityEngine;
public class MenuViewPushInApp : MenuView
{
    public GameObject LoadingText;
    bool run;
    int frame;

    public static int ShowCount
    {
        get { return PlayerPrefs.GetInt("PUSH_IN_APP",0);  }
        set { PlayerPrefs.SetInt("PUSH_IN_APP", value); }
    }

    public static string LastAirportShowed
    {
        get { return PlayerPrefs.GetString("PUSH_IN_APP_LAST_AIRPORT", string.Empty); }
        set { PlayerPrefs.SetString("PUSH_IN_APP_LAST_AIRPORT", value); }
    }

    /// <summary>
    /// With the count saved across sessions, this value decides which showing gets the final
    /// decline text.
    /// </summary>
    public static int MAXSHOWS = 3;

    public UILabel NoMoreLabel;
    
    public override void InitView()
    {
        base.InitView();
        Time.timeScale = 0;

        // On the last allowed showing (count 2 when MAXSHOWS is 3), the decline button says no
        // more; otherwise it says not now.
        if (ShowCount == MAXSHOWS - 1)
            NoMoreLabel.text = Localization.Get("push_inapp_nomore");
        else
            NoMoreLabel.text = Localization.Get("push_inapp_notnow");
        
    }
    public void NoThanks()
    {
        ShowCount++;
        Time.timeScale = 1;
        MenuMaster.instance.LoadViewImmediate("InGame");
    }
    public void Purchase()
    {
        MenuViewShopAndMore.SourceMenu = Master.ActiveMenu;
        MenuViewShopAndMore.ProductID = 1;
        MenuViewShopAndMore.TargetPanel = 1;
        Master.ActiveMenu = "ShopAndMore";
        LoadingText.SetActive(true);
        frame = Time.frameCount;
        run = true;

    }

    void Update()
    {
        // Waiting for a frame after Purchase lets the loading label render before the scene load
        // begins.
        if (run && Time.frameCount != frame)
        {
            MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
        }
    }

    
}
