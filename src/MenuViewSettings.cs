/*
 * Runs the settings menu, which is built from named panels. InitView opens the panel remembered
 * under "LastSettings", loads the sliders from the audio, sensitivity, immersive-mode and
 * detail-level settings, records their starting values and builds the statistics label. Panel
 * buttons store nextPanel and start a crossfade; CrossFadeMiddle then hides the current panel,
 * shows nextPanel and remembers its name. Home writes the audio, sensitivity and pilot name back,
 * logs analytics only for values that changed, reapplies quality if the detail level changed, and
 * reloads the main menu when immersive mode was toggled. Action sliders trigger their view change
 * only when pushed fully to 1.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MenuViewSettings : MenuView {

    /// <summary>
    /// Panels are looked up by GameObject name; First throws when no panel has the requested name.
    /// </summary>
    public List<GameObject> Panels;

    public MenuCrossFade CrossFade;

    public GameObject Keys;

    public UISlider SldMaster, SldRadio, SldMusic, SldMusicVolume, SldReset, SldRestore, SldKeys, SldSensitivity;

    public UISlider SldQuality;

    public UILabel LblQuality;

    public UISlider SldFullScreen;

    public UIInput InpPilot;

    public UILabel Title;


    public UIButton BtnAchievements;
    public UIButton BtnLeaderboards;

    public UILabel LabelResultNames;
    public UILabel LabelResult;

    [HideInInspector]
    protected GameObject ActivePanel;

    /// <summary>
    /// Set by the panel button handlers and used by CrossFadeMiddle, which activates it without a
    /// null check, so a button must set it before the crossfade reaches its middle.
    /// </summary>
    private GameObject nextPanel;

    /// <summary>
    /// Detail level as it was when the view opened; Home compares against it to decide whether
    /// QualitySet.Init must run.
    /// </summary>
    string originalQuality;

    public GameObject useAccellerometerSubPanel;
    public UISlider SldUseAccellerometer;

    /// <summary>
    /// Starting slider values, used in Home only to decide which analytics events to send.
    /// </summary>
    private float master;
    private float radio;
    private float music;
    private float musicVolume;
    private float sensitivity;

    public override void InitView() {

        iAD.HideBannerIfNeeded();
        
        base.InitView();

        foreach (GameObject childrenPanel in Panels) {
            childrenPanel.SetActive(false);
        }
        // "Profile" is used on the first visit; if the stored name matches no panel, First throws
        // and the rest of InitView does not run.
        ActivePanel = Panels.First(a => a.name == PlayerPrefs.GetString("LastSettings", "Profile"));
        RAnalytics.DesignEvents("SETTINGS", ActivePanel.name, "View");
        Debug.Log("Active Panel:" + ActivePanel.name);
        ActivePanel.SetActive(true);


        if (Master.InputKeyboard) {
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            // With keyboard input, focus goes to the first descendant named like the active panel.
            UICamera.selectedObject = Master.FindInChildrens(transform, ActivePanel.name).gameObject;
        }



        // hiding sub menues of options panel
        useAccellerometerSubPanel.SetActive(false);



        Keys.SetActive(Master.InputKeyboard);

        // Toggle sliders hold 0 or 1; SaveAudioSettings treats only exactly 1 as on.
        SldMaster.value = BackgroundMusicManager.SoundOn ? 1 : 0;
        master = SldMaster.value;
        SldRadio.value = BackgroundMusicManager.AudioRadioEnabled ? 1 : 0;
        radio = SldRadio.value;
        SldMusic.value = BackgroundMusicManager.MusicEnabled ? 1 : 0;
        music = SldMusic.value;
        SldMusicVolume.value = BackgroundMusicManager.MusicVolume;
        musicVolume = SldMusicVolume.value;
        SldSensitivity.value = Master.Sensitivity;
        sensitivity = SldSensitivity.value;

        // The keys, reset and restore sliders start at 0, and their handlers act only once a
        // slider reaches 1.
        SldKeys.value = 0;

        if (PlayerPrefs.GetString("ImmersiveMode", "0").Equals("1")) {
            SldFullScreen.value = 1;
        } else {
            SldFullScreen.value = 0;
        }

        SldQuality.transform.parent.gameObject.SetActive(true);
        SldFullScreen.transform.parent.gameObject.SetActive(true);
        SldRestore.transform.parent.gameObject.SetActive(false);

        InpPilot.value = Master.Username;

        SldReset.value = 0;
        SldRestore.value = 0;

        originalQuality = PlayerPrefs.GetString("DetailLevel", "Details Low");
        // A stored value outside these three cases leaves the quality slider where it was.
        switch (originalQuality) {
            case "Details Low":
                SldQuality.value = 0;
                break;
            case "Details Medium":
                SldQuality.value = 0.5f;
                break;
            case "Details Full":
                SldQuality.value = 1;
                break;
        }
        LblQuality.text = PlayerPrefs.GetString("DetailLevel", "Details Medium");

        Title.text = string.Format("{0} {1}", Master.ProductName, DynamicBuildCode.VersionCode);

        string targetLabelText = string.Empty;
        // Lines of the result label: missions passed/total, challengers tried/total, challengers
        // with gold/total, stars/maximum at three per challenger (for example 14 stars of 10
        // challengers gives "14/30"), the best result of each of twelve challenger types, then the
        // fast-landing best after a blank line.
        int goldCopNumber = MissionSummary.getAllMissions().Count();
        int passedCopNumber = MissionSummary.getAllMissions().Where(a => a.success).Count();
        targetLabelText = string.Format("{0}/{1}", passedCopNumber, goldCopNumber);

        int goldChallengerNumber = ChallengerBase.getAllChallengers().Count();
        int challengers = ChallengerBase.getAllChallengers().Where(a => a.triedAlmostOne).Count();
        int challengerGoldNumber = ChallengerBase.getAllChallengers().Where(a => a.hasGold()).Count();
        int sumOfChallengerStars = ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers());
        targetLabelText += string.Format("\n{0}/{1}", challengers, goldChallengerNumber);
        targetLabelText += string.Format("\n{0}/{1}", challengerGoldNumber, goldChallengerNumber);
        targetLabelText += string.Format("\n{0}/{1}", sumOfChallengerStars, goldChallengerNumber * 3);

        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.HighPoint);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastSpeed);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.SoftLand);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Planing);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.ShorterLand);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastLand);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastTimeTakeOff);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Airport2Airport);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.StopHere);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Wheeling);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Slalom);
        targetLabelText += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.CloseCall);

        targetLabelText += "\n\n" + FastLand.getFormattedBestPoint();


        LabelResultNames.text = Localization.Get("stat_result") + "\n" + Localization.Get("airport2airport_stat") + "\n" + Localization.Get("stophere_stat") + "\n" + Localization.Get("Wheeling_stat") + "\n" + Localization.Get("Slalom_stat") + "\n" + Localization.Get("CloseCall_stat") + "\n\n" + Localization.Get("FASTLAND");

        LabelResult.text = targetLabelText;
    }

    /// <summary>
    /// Removes newlines, carriage returns and tabs so the name stays on one line, so "Ace\n"
    /// becomes "Ace".
    /// </summary>
    public void PilotNameChange() {
        string newValue = InpPilot.value;
        newValue = newValue.Replace("\n", string.Empty);
        newValue = newValue.Replace("\r", string.Empty);
        newValue = newValue.Replace("\t", string.Empty);
        InpPilot.value = newValue;
    }

    #region Back,Home
    public void Home() {
        SaveAudioSettings();
        Master.Sensitivity = SldSensitivity.value;
        // The comparison must run before Username is overwritten, because it needs the old name.
        if (!Master.Username.Equals(InpPilot.value)) {
            RAnalytics.DesignEvents("SETTINGS", "Profile", "EditName");
        }
        Master.Username = InpPilot.value;

        // The slider values are floats, so they are compared with Mathf.Approximately rather than
        // ==.
        if (!Mathf.Approximately(master, SldMaster.value)) {
            RAnalytics.DesignEvents("SETTINGS", "Audio", "MasterVolume");
        }
        if (!Mathf.Approximately(radio, SldRadio.value)) {
            RAnalytics.DesignEvents("SETTINGS", "Audio", "Radio");
        }
        if (!Mathf.Approximately(music, SldMusic.value)) {
            RAnalytics.DesignEvents("SETTINGS", "Audio", "Music");
        }
        if (!Mathf.Approximately(musicVolume, SldMusicVolume.value)) {
            RAnalytics.DesignEvents("SETTINGS", "Audio", "MusicVolume");
        }
        if (!Mathf.Approximately(sensitivity, SldSensitivity.value)) {
            RAnalytics.DesignEvents("SETTINGS", "Controls", "Sensitivity");
        }
        // QualityChanged already stores DetailLevel while the slider moves; here quality is only
        // re-initialised when the value differs from the one at opening.
        if (originalQuality != PlayerPrefs.GetString("DetailLevel", "Details Low")) {
            QualitySet.Init();
        }

        // Only a slider value of exactly 1 means full screen. The new state is saved before the
        // main menu scene reloads, so it survives the reload.
        string newValue = SldFullScreen.value == 1 ? "1" : "0";
        if (!PlayerPrefs.GetString("ImmersiveMode", "0").Equals(newValue)) {
            if (SldFullScreen.value == 1) {
                ImmersiveMode.AddCurrentActivity();
            } else {
                ImmersiveMode.Clear();
            }
            PlayerPrefs.SetString("ImmersiveMode", newValue);
            Application.LoadLevel(Master.MainMenuLevelName);
        }

        MenuMaster.instance.LoadView("Home");
    }



    public void QualityChanged() {
        // The 0..1 slider is scaled to 0..2 and rounded: 0.3 gives 0.6 and so Medium, 0.8 gives
        // 1.6 and so Full; at exactly 0.25 the 0.5 rounds to the even 0, giving Low.
        switch (Mathf.RoundToInt(SldQuality.value * 2)) {
            case 0:
                PlayerPrefs.SetString("DetailLevel", "Details Low");
                break;
            case 1:
                PlayerPrefs.SetString("DetailLevel", "Details Medium");
                break;
            case 2:
                PlayerPrefs.SetString("DetailLevel", "Details Full");
                break;
        }
        LblQuality.text = PlayerPrefs.GetString("DetailLevel", "Details Low");
    }
    #endregion

    #region Panel,System,Profile,Controls,Audio,Info
    public void System() {
        // Each panel button picks its target by name and starts the crossfade; the switch itself
        // happens in CrossFadeMiddle.
        nextPanel = Panels.First(a => a.name == "System");
        CrossFade.CrossFade();
    }

    public void Profile() {
        nextPanel = Panels.First(a => a.name == "Profile");
        CrossFade.CrossFade();
    }

    public void Achievements() {
        RAnalytics.DesignEvents("SETTINGS", "Profile", "Trophies");
        // When the user is not signed in, this call only starts authentication with no callback,
        // so the achievements UI does not open on the same tap.
        if (Social.localUser.authenticated) {
            Social.ShowAchievementsUI();
        } else {
            Social.localUser.Authenticate(null);
        }
    }

    public void Leaderboards() {
        RAnalytics.DesignEvents("SETTINGS", "Profile", "Leaderboards");
        if (Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        } else {
            Social.localUser.Authenticate(null);
        }
    }

    public void Controls() {
        nextPanel = Panels.First(a => a.name == "Controls");
        CrossFade.CrossFade();
    }

    public void Audio() {
        nextPanel = Panels.First(a => a.name == "Audio");
        CrossFade.CrossFade();
    }

    public void Info() {
        nextPanel = Panels.First(a => a.name == "Info");
        CrossFade.CrossFade();
    }

    /// <summary>
    /// Hides the old panel, shows the new one and stores its name so the next InitView reopens it.
    /// </summary>
    private void CrossFadeMiddle() {
        if (ActivePanel != null) {
            ActivePanel.SetActive(false);
        }
        ActivePanel = nextPanel;
        ActivePanel.SetActive(true);
        PlayerPrefs.SetString("LastSettings", ActivePanel.name);
        RAnalytics.DesignEvents("SETTINGS", ActivePanel.name, "View");
    }

    public void SaveAudioSettings() {
        // Only a slider at exactly 1 turns an option on; any other value turns it off.
        BackgroundMusicManager.SoundOn = SldMaster.value == 1;
        BackgroundMusicManager.MusicEnabled = SldMusic.value == 1;
        BackgroundMusicManager.MusicVolume = SldMusicVolume.value;
        BackgroundMusicManager.AudioRadioEnabled = SldRadio.value == 1;
    }
    #endregion

    #region Reset, Restore, FullScreen, SetupKeys
    public void Reset() {
        // Only a slider pushed fully to 1 opens the Reset confirmation view.
        if (SldReset.value == 1) {
            RAnalytics.DesignEvents("SETTINGS", "System", "ResetUser");
            MenuMaster.instance.LoadView("Reset");
        }
    }


    public void Restore() {
        if (SldRestore.value == 1) {
            RAnalytics.DesignEvents("SETTINGS", "System", "RestorePurchase");
            StoreManager.instance.Restore();
            // The static target is set before loading, so the shop view opens on panel 0.
            MenuViewShopAndMore.TargetPanel = 0;
            MenuMaster.instance.LoadView("ShopAndMore");
        }
    }

    private void resetRestoreSlider() {
        SldRestore.value = 0;
    }
    public void FullScreen() {
    }

    public void SetupKeys() {
        // Opens the key setup view only when the slider reaches 1.
        if (SldKeys.value == 1) {
            MenuMaster.instance.LoadView("Keys");
        }
    }
	#endregion

    #region Rate,Web,Video,Facebook
    public void Rate() {
        RAnalytics.DesignEvents("SETTINGS", "Info", "Rate");
        Application.OpenURL(Master.MarketUrl);
    }

    public void Web() {
        RAnalytics.DesignEvents("SETTINGS", "Info", "Web");
        Application.OpenURL("http://www.studio.example");
    }

    public void Video() {
        RAnalytics.DesignEvents("SETTINGS", "Info", "Video");
        Application.OpenURL("http://www.youtube.com/user/examplestudio/videos");
    }

    public void Facebook() {
        RAnalytics.DesignEvents("SETTINGS", "Info", "Fb");
        float time = Time.timeSinceLevelLoad;
        Application.OpenURL("http://www.facebook.com/examplestudio");
    }
    #endregion

    public void HackZone() {
        Debug.Log("HZ");
    }


}
