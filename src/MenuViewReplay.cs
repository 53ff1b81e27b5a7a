/*
 * Runs the replay screen. InitView keeps the screen awake, sets Master.Replay and starts replay 0
 * on the active level. The buttons restart playback, toggle pause, change camera or pick replay
 * index 0–4, and Back undoes the replay state and returns to the Win or End view. Each frame,
 * Update moves a progress thumb across the screen in proportion to the replayed frames.
 */
using UnityEngine;

public class MenuViewReplay : MenuView {
    public UILabel CameraTitle;
    public Transform ThumbReplay;
    public GameObject BtnRecStart, BtnRecStop;
    private bool recording = false;

    /// <summary>
    /// Found once in InitView and read in Update to convert the screen width into UI units, so
    /// Update depends on InitView having run first.
    /// </summary>
    private UIRoot mRoot;

    public override void InitView() {
        InputManager.ActiveInputManager.ScreenSleepNever();
        base.InitView();
        mRoot 	= NGUITools.FindInParents<UIRoot>(gameObject);

        recording = false;
        // Both record buttons start hidden; RecStart and RecStop have empty bodies.
        BtnRecStart.SetActive(false);
        BtnRecStop.SetActive(false);

        Master.Replay = true;
        Level.ActiveLevel.InitReplay(0);
        Level.ActiveLevel.StartReplay();

        iAD.HideBannerIfNeeded();
    }

    //Back
    public void Back() {
        InputManager.ActiveInputManager.ScreenSleepSystem();
        Level.ActiveLevel.StopReplay();
        Master.Replay = false;
        // Game time is frozen while the result view is shown.
        Time.timeScale = 0;
        if (Master.GameState == eGameState.WIN) {
            MenuMaster.instance.LoadView("Win");

        } else {
            MenuMaster.instance.LoadView("End");
        }
    }

    public void Restart() {
        // Restart always goes back to replay index 0, whichever replay button was pressed last.
        Level.ActiveLevel.InitReplay(0);
        Level.ActiveLevel.StartReplay();
    }

    public void PlayPause() {
        Level.ActiveLevel.PlayPauseReplay();
    }

    public void View() {
        Level.ActiveLevel.NextReplayCamera();
    }

    /// <summary>
    /// The five handlers pass indices 0 to 4 to InitReplay, then start playback.
    /// </summary>
    public void replay_play1Click() {
        Level.ActiveLevel.InitReplay(0);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play2Click() {
        Level.ActiveLevel.InitReplay(1);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play3Click() {
        Level.ActiveLevel.InitReplay(2);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play4Click() {
        Level.ActiveLevel.InitReplay(3);
        Level.ActiveLevel.StartReplay();
    }

    public void replay_play5Click() {
        Level.ActiveLevel.InitReplay(4);
        Level.ActiveLevel.StartReplay();
    }

    void Update() {
        // Network clients skip the thumb update.
        if (!Network.isClient) {

            // Width of the screen in UI units; with a root scale of 0.0025 and a 1280x720 screen:
            // 400 * 2 * 1280 / 720 ≈ 1422.2.
            float resolution = (1.0f / mRoot.transform.localScale.x) * 2.0f * Screen.width / Screen.height;
            // Fraction of the replay already played, such as 150 / 600 = 0.25; the cast requires
            // the active level to be a Level_Replay.
            float val = (float)((Level_Replay)Level.ActiveLevel).replayIndex / ((Level_Replay)Level.ActiveLevel).ReplayFrameCount;
            // The thumb moves from -width/2 + 24 to width/2 - 24, keeping a 24-unit margin; for
            // 1422.2 and 0.25: -711.1 + 24 + 1374.2 * 0.25 ≈ -343.5.
            ThumbReplay.localPosition = new Vector3(-resolution / 2 + 24 + (resolution - 48) * val, ThumbReplay.localPosition.y, ThumbReplay.localPosition.z);

        }
    }

    public void RecStart() {
    }

    public void RecStop() {
    }
}
