/*
 * Records the level as a bounded list of per-object snapshots during play and plays them back
 * under replay cameras. FixedUpdate does both jobs: outside replay it captures one ReplayFrame
 * about every frameSpan of LevelTime, and in replay it steps replayIndex and pushes each stored
 * frame to the objects' ReplayObject components. InitReplay must run before playback: it picks the
 * start frame, swaps the weather effects, restores object states, gathers the ReplayCamera objects
 * and pauses with Time.timeScale 0. StartReplay, PlayPauseReplay and StopReplay then toggle the
 * time scale, and replayCameraIndex carries the camera choice, where -1 means the follow camera.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

// ReSharper disable once CheckNamespace
public class Level_Replay : Level {
    /// <summary>
    /// -2 means no camera has been chosen yet, so the first InitReplay picks the first Important
    /// camera. If none is Important, SetReplayCamera(-2) takes the follow branch and stores -1, and
    /// later InitReplay calls keep whatever was chosen.
    /// </summary>
    protected int replayCameraIndex = -2;
    protected List<ReplayCamera> replayCameras;
    /// <summary>
    /// About 1/30 s, which is why InitReplay divides frame indices by 30 to get seconds.
    /// </summary>
    protected float frameSpan = 0.0334f;

    protected float replayTime;
    protected float lastReplayFrame;

    public int replayIndex;
    protected float lastFrame;
    protected List<ReplayFrame> replayFrames = new List<ReplayFrame>();

    public int ReplayFrameCount {
        get { return replayFrames.Count; }
    }

    public ReplayCamera ActiveReplayCamera {
        get {
            if (replayCameraIndex == -1) return null;
            return replayCameras[replayCameraIndex];
        }
    }

    protected override void FixedUpdate() {
        if (Master.Replay) {
            // replayTime only advances while time runs, so Time.timeScale 0 holds playback on the
            // current frame.
            replayTime += Time.deltaTime;
            if (replayTime - lastReplayFrame > frameSpan) {
                lastReplayFrame = replayTime;


                foreach (var item in ReplayObjectList) {
                    // Objects that have no entry in this frame are left untouched.
                    if (replayFrames[replayIndex].ObjectFrames.ContainsKey(item)) {
                        item.GetComponent<ReplayObject>().SetReplayFrame(replayFrames[replayIndex].ObjectFrames[item]);
                    }
                }

                // Reaching the last frame rewinds through InitReplay(0), which also pauses, and
                // calls RecStop on the replay menu if that menu is showing.
                if (replayIndex == replayFrames.Count - 1) {
                    InitReplay(0);
                    var menuReplay = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
                    if (menuReplay != null) {
                        menuReplay.RecStop();
                    }
                } else {
                    replayIndex++;
                }

                if (replayCameraIndex > -1) {
                    replayCameras[replayCameraIndex].AnimationStep();
                }
            }
        } else {
            if (Master.GameState == eGameState.PLAYING) {
                if (LevelTime - lastFrame > frameSpan) {
                    lastFrame = LevelTime;
                    // The cap is 3600 frames, about 3600 x 0.0334 = 120 s of play, and the oldest
                    // frame is dropped first.
                    if (replayFrames.Count == 3600) {
                        replayFrames.RemoveAt(0);
                    }

                    var r = new ReplayFrame();
                    foreach (var item in ReplayObjectList) {
                        r.ObjectFrames.Add(item, item.GetComponent<ReplayObject>().RecordReplayFrame());
                    }

                    replayFrames.Add(r);
                }

                // Normal level logic runs only while playing and never during replay.
                base.FixedUpdate();
            }
        }
    }

    public int GetReplayFramesCount() {
        return replayFrames.Count;
    }

    public override void InitReplay(int index) {
        // index counts fifths of the recording: with 1000 frames, index 2 gives floor(200 x 2) =
        // 400.
        replayIndex = Mathf.FloorToInt((ReplayFrameCount/5f)*index);
        // Frame 0 is replaced by frame 30, or by the last frame if there are no more than 30.
        if (replayIndex == 0) replayIndex = Mathf.Clamp(30, 0, ReplayFrameCount - 1);

        // With no frames, oa stays null, and the weather swap and pause below still happen before
        // the early return.
        var oa = replayFrames.Count == 0 ? null : (ObjectFrameAircraft) replayFrames[replayIndex].ObjectFrames[ActiveAircraft.gameObject];
        // Steps back one fifth when the aircraft has already exploded at that frame; the first fifth
        // stays.
        if (oa != null && oa.StatoAereo == eAereoState.ESPLOSO && index > 0) {
            InitReplay(index - 1);
            return;
        }

        Manager.instance.GUIMessage.Stop();

        // Live weather clones, found by the "(Clone)" suffix Unity gives instantiated prefabs, are
        // swapped for their replay prefabs.
        var rain = GameObject.Find("Rain(Clone)");
        if (rain != null) {
            Destroy(rain);
            Instantiate(Resources.Load("Scene/RainReplay"));
        }

        var snow = GameObject.Find("Snow(Clone)");
        if (snow != null) {
            Destroy(snow);
            Instantiate(Resources.Load("Scene/SnowReplay"));
        }

        var storm = GameObject.Find("Storm(Clone)");
        if (storm != null) {
            Destroy(storm);
            Instantiate(Resources.Load("Scene/StormReplay"));
        }

        // Playback starts paused; StartReplay or PlayPauseReplay sets the scale back to 1.
        Time.timeScale = 0;

        if (replayFrames.Count == 0) {
            return;
        }

        ActiveAircraft.goModelDestroyed.GetComponent<AircraftBrokeManager>().Reset();

        foreach (var item in ReplayObjectList) {
            if (replayFrames[replayIndex].ObjectFrames.ContainsKey(item)) {
                item.GetComponent<ReplayObject>().InitReplay(replayFrames[replayIndex].ObjectFrames[item]);
            }
        }

        if (QualitySettings.GetQualityLevel() == 0) {
            foreach (var item in GameObject.FindGameObjectsWithTag("LandingLights")) {
                foreach (var i in item.GetComponentsInChildren<Light>()) {
                    i.enabled = false;
                }
            }
        }

        replayCameras = new List<ReplayCamera>();
        foreach (var item in FindObjectsOfType(typeof (ReplayCamera))) {
            replayCameras.Add(item as ReplayCamera);
        }

        for (var i = 0; i < replayCameras.Count; i++) {
            if (replayCameras[i].Important && replayCameraIndex == -2) {
                replayCameraIndex = i;
                break;
            }
        }

        SetReplayCamera(replayCameraIndex);
        InputManager.ActiveInputManager.ResetView(true);
        // Both timers start at the chosen frame's time, so the next step waits a full frameSpan.
        // For example, frame 400 gives 400/30 ≈ 13.3 s.
        lastReplayFrame = replayIndex/30f;
        replayTime = replayIndex/30f;
    }

    public override void StartReplay() {
        if (replayFrames.Count == 0) {
            return;
        }
        ActiveAircraft.ReplayPauseChanged(false);
        Time.timeScale = 1f;
    }

    public override void PlayPauseReplay() {
        if (replayFrames.Count == 0) {
            return;
        }

        // Only acts during replay: a running replay (scale 1) is paused, and any other scale
        // resumes at 1.
        if (Master.Replay) {
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
                ActiveAircraft.ReplayPauseChanged(true);
            }
            else {
                if (!Master.Replay) {
                    Level.ActiveLevel.InitReplay(0);
                }
                Time.timeScale = 1f;
                ActiveAircraft.ReplayPauseChanged(false);
            }
        }
    }


    public override void StopReplay() {
        if (replayFrames.Count == 0) {
            return;
        }
        // Stopping pauses without rewinding, so playback resumes from replayIndex.
        if (Master.Replay) {
            Time.timeScale = 0;
            ActiveAircraft.ReplayPauseChanged(true);
        }
    }

    /// <summary>
    /// Index &gt;= 0 turns on that replay camera alone. A negative Index puts the main camera back
    /// under CameraGroup at a 60-degree field of view and stores -1, the follow mode.
    /// </summary>
    public override void SetReplayCamera(int Index) {
        foreach (var camera in replayCameras) {
            camera.enabled = false;
        }
        if (Index >= 0) {
            replayCameraIndex = Index;
            replayCameras[replayCameraIndex].enabled = true;
            MainDetailCamera.SetActive(false);
            if (QualitySet.RealtimeShadows) Shadow.GetComponent<ShadowFollow>().SetLowShadow(replayCameras[replayCameraIndex].UseLowShadows);
        }
        else {
            if (QualitySet.RealtimeShadows) Shadow.GetComponent<ShadowFollow>().SetLowShadow(false);
            MainCamera.transform.parent = CameraGroup.transform;
            MainCamera.transform.localPosition = Vector3.zero;
            MainCamera.transform.localEulerAngles = Vector3.zero;
            MainDetailCamera.GetComponent<Camera>().fieldOfView =
                MainCameraComponent.fieldOfView = 60;
            replayCameraIndex = -1;
            if (Master.MultiCamera) {
                MainCameraComponent.nearClipPlane = 90f;
                MainDetailCamera.SetActive(true);
            }
            else {
                MainCameraComponent.nearClipPlane = 1f;
                MainDetailCamera.SetActive(false);
            }
            var menuReplay = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
            if (menuReplay != null) {
                menuReplay.CameraTitle.text = "FOLLOW";
            }
        }
        InputManager.ActiveInputManager.ResetView(true);
    }

    public override void NextReplayCamera() {
        // Raycast mask for layers 13 and 15; a hit on either layer blocks that camera's view of
        // the aircraft.
        var mask = (1 << 13) | (1 << 15);

        if (replayFrames.Count == 0) {
            return;
        }
        var found = false;

        // The search resumes after the current camera, so repeated calls cycle through the
        // cameras. From -1 it starts at 0, and when no later camera qualifies it falls back to
        // follow (-1).
        for (var i = replayCameraIndex + 1; i < replayCameras.Count; i++) {
            var cam = replayCameras[i];
            Debug.Log(cam.ReplayCameraName);
            var dist = Vector3.Distance(cam.transform.position,
                                        replayFrames[replayIndex].ObjectFrames[ActiveAircraft.gameObject].Position);
            Debug.Log(dist);
            if (cam != null) {
                // A camera qualifies when it is within 6000 units of the aircraft's recorded
                // position at the current frame, or is flagged AlwaysInclude. It must then either
                // be closer than 100 units or have a clear line of sight.
                if (dist < 6000 || cam.AlwaysInclude) {
                    var myRay = new Ray(cam.transform.position,
                                        replayFrames[replayIndex].ObjectFrames[ActiveAircraft.gameObject].Position -
                                        cam.transform.position);
                    RaycastHit hit;


                    if (dist < 100 || !Physics.Raycast(myRay, out hit, dist, mask)) {
                        SetReplayCamera(i);
                        found = true;
                        break;
                    }
                }
            }
        }

        if (!found) SetReplayCamera(-1);
    }

    public override void ResetCameraCinema() {
        // Only dynamic replay cameras are reset; other camera kinds and the follow mode are
        // ignored.
        if (ActiveReplayCamera as ReplayCameraDynamic != null) (ActiveReplayCamera as ReplayCameraDynamic).Reset();
    }


    public override void ResetReplay() {
        // Drops the whole recording. StartReplay, StopReplay, PlayPauseReplay and NextReplayCamera
        // then return early until new frames are captured.
        replayFrames = new List<ReplayFrame>();
    }
}
