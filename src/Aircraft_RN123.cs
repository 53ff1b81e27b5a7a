/*
 * Drives the visual and audio side of one four-engine aircraft on top of the base Aircraft class.
 * Each FixedUpdate runs two matching open/close state machines (nose and pedana), copies wheel
 * rotations onto mirror wheels and steps the flap clips between discrete positions. The nose and
 * pedana state machines keep their booleans in step with OptionA/OptionB requests and the
 * OptionAState/OptionBState values, where 0 means open and 1 means closed. InitReplay rebuilds
 * those booleans from a recorded frame, and ReplayPauseChanged pauses and resumes their sounds.
 * The remaining overrides map control inputs and damage onto transforms.
 */
using UnityEngine;

public class Aircraft_RN123 : Aircraft
{

    /// <summary>
    /// Clip names looked up in the Animation component of goModel and, for the nose, of the cockpit
    /// model too. In both clips normalized time 1 is the closed pose and 0 the open pose.
    /// </summary>
    private const string noseAnimationName = "nose";
    private const string pedanaAnimationName = "pedana";

    /// <summary>
    /// Cockpit copy of the model. alignCockpitAnimation sets it, or AnimazioneNose fetches it from
    /// the active level on first use, so the nose moves in both views.
    /// </summary>
    GameObject goModelCockpit;

    /// <summary>
    /// These get no motion of their own: FixedUpdate copies rotations onto them from
    /// goWheelMeshFront and from the two reference wheels.
    /// </summary>
    public Transform otherFrontWheel;
    public Transform referenceRightWheel;
    public Transform referenceLeftWheel;

    public Transform[] cloneRightWheels;
    public Transform[] cloneLeftWheels;


    #region NOSE

    public GameObject goAudioNose_Start;
    public GameObject goAudioNose_Loop;
    public GameObject goAudioNose_End;
    /// <summary>
    /// Opened and Moving together form the settled or moving state. HalfAnimation marks a motion
    /// that was reversed midway, so the next start must keep the clip's current time.
    /// </summary>
    bool noseOpened = false;
    bool noseMoving = false;
    bool noseHalfAnimation = false;

    #endregion

    #region PEDANA

    public GameObject goAudioPedana_Start;
    public GameObject goAudioPedana_Loop;
    public GameObject goAudioPedana_End;
    bool pedanaOpened = false;
    bool pedanaMoving = false;
    bool pedanaHalfAnimation = false;

    #endregion

    public GameObject goRudderV2;
    public GameObject goRudderV2b;

    /// <summary>
    /// Play state saved at pause, in this order: pedana start, loop, end, then nose start, loop,
    /// end.
    /// </summary>
    private bool[] audioPlaing = new bool[6];

    protected override void Awake()
    {
        Debug.Log("AIRCRAFT AWAKE!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        
        // chiamo il base in cima, così ho già inizializzato alcune cose usate dopo
        base.Awake();

        // Starts both clips at the closed end, matching OptionAState/OptionBState = 1 below.
        goModel.GetComponent<Animation>()[pedanaAnimationName].normalizedTime = 1;
        goModel.GetComponent<Animation>()[noseAnimationName].normalizedTime = 1;

        OptionAState = OptionBState = 1f;
    }

    protected override void FixedUpdate()
    {
        // The base update runs first, then the nose and pedana state machines read the option
        // values for this step.
        base.FixedUpdate();

        // animazioni nose e pedana
        AnimazionePedana();
        AnimazioneNose();

        // Mirror wheels take their rotation from their reference each step, so they spin with it
        // without extra physics.
        otherFrontWheel.localEulerAngles = goWheelMeshFront.transform.localEulerAngles;
        foreach (Transform star in cloneRightWheels)
        {
            star.localEulerAngles = referenceRightWheel.localEulerAngles;
        }
        foreach (Transform star in cloneLeftWheels)
        {
            star.localEulerAngles = referenceLeftWheel.localEulerAngles;
        }

        // animazione flaps - ridefinizione per tenere in considerazione che ho sia due audio start e loop separati, sia il bisogno di animare negli 
        // stati intermedi, anche se non li accetto come stato target
        if (currenFlapsPositionIndex == -1)
        {
            // -1 marks flaps not yet placed. The first step plays the single-position clip, e.g.
            // "flaps2", from its start at triple speed to snap the model into place.
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;

            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }

        // A new transition starts only once the previous flap clip has finished, so a target
        // changed mid-move is handled after the current clip ends.
        if ((targetFlapsPositionIndex != currenFlapsPositionIndex) && (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)))
        {
            goAudioFlap_Start.GetComponent<AudioSource>().Play();
            goAudioFlap_Loop.GetComponent<AudioSource>().Play();
            
            // Transition clips are named lower index first. Going from 1 to 3 plays "flaps13"
            // forward from 0, and going from 3 to 1 plays the same clip backward from 1.
            if (targetFlapsPositionIndex > currenFlapsPositionIndex)
            {
                lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
                goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1f;
                goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
            }
            else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
            {
                lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
                goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1f;
                goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
            }

            // The current index jumps straight to the target. The clip, not this index, carries
            // the gradual motion.
            currenFlapsPositionIndex = targetFlapsPositionIndex;
        }

        // When the flap clip has ended but the loop sound is still running, the loop is swapped
        // for the end sound.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Links a cockpit model and gives it the nose pose of goModel. A running clip is copied by
    /// time and speed; otherwise the clip is sampled at OptionAState times its length, e.g. 0.5
    /// gives the midpoint.
    /// </summary>
    public override void alignCockpitAnimation(GameObject animatedModel)
    {
        goModelCockpit = animatedModel;

        if (goModel.GetComponent<Animation>().IsPlaying(noseAnimationName))
        {
            goModelCockpit.GetComponent<Animation>()[noseAnimationName].normalizedTime = goModel.GetComponent<Animation>()[noseAnimationName].normalizedTime;
            goModelCockpit.GetComponent<Animation>()[noseAnimationName].speed = goModel.GetComponent<Animation>()[noseAnimationName].speed;

            goModelCockpit.GetComponent<Animation>().Blend(noseAnimationName);
        }
        else
        {
            goModelCockpit.GetComponent<Animation>()[noseAnimationName].clip.SampleAnimation(goModelCockpit, goModelCockpit.GetComponent<Animation>()[noseAnimationName].clip.length * OptionAState);
        }
    }

    public override void InitReplay(ObjectFrame Frame)
    {
        // The cast assumes an aircraft frame. Nose and pedana are restored with the same steps,
        // from OptionA/OptionAState and OptionB/OptionBState.
        ObjectFrameAircraft frameA = Frame as ObjectFrameAircraft;

        // azioni carrello, nose, flaps...
        goModel.GetComponent<Animation>().Stop(noseAnimationName);
        // The clip is stopped and the model is posed directly at the recorded fraction of the clip
        // length.
        goModel.GetComponent<Animation>()[noseAnimationName].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[noseAnimationName].clip.length * frameA.OptionAState);
        if (frameA.OptionAState == 0f || frameA.OptionAState == 1f)
        {
            Debug.Log("Init Replay Normalized state:" + frameA.OptionAState);

            // At an end point (0 open, 1 closed) the part is settled, so its sounds are silenced.
            noseOpened = (frameA.OptionAState == 0f);
            noseMoving = false;
            noseHalfAnimation = false;

            goAudioNose_Start.GetComponent<AudioSource>().Stop();
            goAudioNose_Loop.GetComponent<AudioSource>().Stop();
            goAudioNose_End.GetComponent<AudioSource>().Stop();
        }
        else
        {

            Debug.Log("Init Replay Normalized state:" + frameA.OptionAState);
            // In an intermediate state, Opened is set opposite to the requested OptionA so that
            // AnimazioneNose sees a mismatch and later settles the part when the clip stops. Speed
            // -0.5 runs toward 0 (opening), +0.5 toward 1 (closing).
            noseOpened = !(frameA.OptionA);
            noseMoving = true;
            noseHalfAnimation = false;

            goAudioNose_Start.GetComponent<AudioSource>().Stop();
            goAudioNose_Loop.GetComponent<AudioSource>().Play();
            goAudioNose_End.GetComponent<AudioSource>().Stop();

            goModel.GetComponent<Animation>()[noseAnimationName].speed = frameA.OptionA ? -0.5f : 0.5f;
            goModel.GetComponent<Animation>().Blend(noseAnimationName);
        }

        goModel.GetComponent<Animation>().Stop(pedanaAnimationName);
        goModel.GetComponent<Animation>()[pedanaAnimationName].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[pedanaAnimationName].clip.length * frameA.OptionBState);
        if (frameA.OptionBState == 0f || frameA.OptionBState == 1f)
        {
            pedanaOpened = (frameA.OptionBState == 0f);
            pedanaMoving = false;
            pedanaHalfAnimation = false;

            goAudioPedana_Start.GetComponent<AudioSource>().Stop();
            goAudioPedana_Loop.GetComponent<AudioSource>().Stop();
            goAudioPedana_End.GetComponent<AudioSource>().Stop();
        }
        else
        {
            pedanaOpened = !(frameA.OptionB);
            pedanaMoving = true;
            pedanaHalfAnimation = false;

            goAudioPedana_Start.GetComponent<AudioSource>().Stop();
            goAudioPedana_Loop.GetComponent<AudioSource>().Play();
            goAudioPedana_End.GetComponent<AudioSource>().Stop();

            goModel.GetComponent<Animation>()[pedanaAnimationName].speed = frameA.OptionB ? -0.5f : 0.5f;
            goModel.GetComponent<Animation>().Blend(pedanaAnimationName);
        }

        // The base replay setup runs after the subclass state is restored.
        base.InitReplay(Frame);
    }

    public override void ReplayPauseChanged(bool ReplayPaused)
    {
        // Only the six nose and pedana sources are handled here; all other sounds are left to the
        // base class.
        base.ReplayPauseChanged(ReplayPaused);

        if (ReplayPaused)
        {
            // salvo i nuovi stati dei suoni
            audioPlaing[0] = goAudioPedana_Start.GetComponent<AudioSource>().isPlaying;
            audioPlaing[1] = goAudioPedana_Loop.GetComponent<AudioSource>().isPlaying;
            audioPlaing[2] = goAudioPedana_End.GetComponent<AudioSource>().isPlaying;
            audioPlaing[3] = goAudioNose_Start.GetComponent<AudioSource>().isPlaying;
            audioPlaing[4] = goAudioNose_Loop.GetComponent<AudioSource>().isPlaying;
            audioPlaing[5] = goAudioNose_End.GetComponent<AudioSource>().isPlaying;

            // fermo i suoni
            goAudioNose_Start.GetComponent<AudioSource>().Pause();
            goAudioNose_Loop.GetComponent<AudioSource>().Pause();
            goAudioNose_End.GetComponent<AudioSource>().Pause();
            goAudioPedana_Start.GetComponent<AudioSource>().Pause();
            goAudioPedana_Loop.GetComponent<AudioSource>().Pause();
            goAudioPedana_End.GetComponent<AudioSource>().Pause();
        }
        else
        {
            // Only sources that were playing when paused are started again, so sounds that had
            // already ended stay silent.
            if (audioPlaing[0]) goAudioPedana_Start.GetComponent<AudioSource>().Play();
            if (audioPlaing[1]) goAudioPedana_Loop.GetComponent<AudioSource>().Play();
            if (audioPlaing[2]) goAudioPedana_End.GetComponent<AudioSource>().Play();
            if (audioPlaing[3]) goAudioNose_Start.GetComponent<AudioSource>().Play();
            if (audioPlaing[4]) goAudioNose_Loop.GetComponent<AudioSource>().Play();
            if (audioPlaing[5]) goAudioNose_End.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Runs once per FixedUpdate. Outside replay it publishes the nose position into OptionAState,
    /// shuts down engines while the nose is not closed, and moves toward the OptionA request.
    /// </summary>
    private void AnimazioneNose()
    {
        if (goModelCockpit == null)
        {
            // Lazy fetch for when alignCockpitAnimation has not supplied a cockpit model. The
            // model is then posed at the current OptionAState.
            goModelCockpit = Level.ActiveLevel.cockpit.GetComponent<CockpitModelReference>().animatedModel;
            goModelCockpit.GetComponent<Animation>()[noseAnimationName].clip.SampleAnimation(goModelCockpit, goModelCockpit.GetComponent<Animation>()[noseAnimationName].clip.length * OptionAState);
        }

        // In replay, OptionAState comes from the recorded frames, so it is not overwritten here.
        if (!Master.Replay)
        {
            // 0 - aprendo, 1 - chiudendo
            if (noseMoving)
            {
                OptionAState = goModel.GetComponent<Animation>()[noseAnimationName].normalizedTime;
            }
            else
            {
                OptionAState = noseOpened ? 0 : 1;
            }
        }

        // While the nose is open or moving, every one of the four engines that is running is
        // switched off through the input manager, and its cockpit switch control is unchecked.
        if (noseOpened || noseMoving)
        {
            for (int i = 0; i < 4; i++)
            {
                if (goEngineManager[i].CurrentEngineState == Engine.EngineState.Started)
                {
                    InputManager.ActiveInputManager.setEngineSwitch(i, false);
                    (Manager.instance.getControl("1_EngineSwitch" + (i + 1)) as SingleControlManager_Switch).Checked = false;
                }
            }
        }

        // OptionA is the requested state. A mismatch means a move is pending, or that one is in
        // progress.
        if (noseOpened != OptionA)
        {
            if (noseMoving)
            {
                // The move counts as done only when the clip stops playing. The end sound then
                // replaces the loop.
                if (!goModel.GetComponent<Animation>().IsPlaying(noseAnimationName))
                {
                    noseOpened = OptionA;
                    noseMoving = false;

                    goAudioNose_End.GetComponent<AudioSource>().Play();
                    goAudioNose_Loop.GetComponent<AudioSource>().Stop();
                }
            }
            else
            {
                // Opening is refused unless the aircraft is landed at base or in the hangar, all
                // four engines are not started and speed is at most 0.1. A refusal resets the
                // request to false and ends this step.
                if (OptionA)
                {
                    if ((Stato != eAereoState.ATTERRATOBASE && Stato != eAereoState.ATTERRATOHANGAR) || (goEngineManager[0].CurrentEngineState == Engine.EngineState.Started || goEngineManager[1].CurrentEngineState == Engine.EngineState.Started || goEngineManager[2].CurrentEngineState == Engine.EngineState.Started || goEngineManager[3].CurrentEngineState == Engine.EngineState.Started || Velocita > 0.1f))
                    {
                        InputManager.ActiveInputManager.setAircraftOptionA(false);
                        return;
                    }
                }

                // A fresh move starts from the settled end (1 when opening, 0 when closing). After
                // a reversal the clip keeps its time, so the nose turns back from where it is.
                if (!noseHalfAnimation)
                {
                    goModel.GetComponent<Animation>()[noseAnimationName].normalizedTime = OptionA ? 1 : 0;
                    goModelCockpit.GetComponent<Animation>()[noseAnimationName].normalizedTime = OptionA ? 1 : 0;
                }
                goModel.GetComponent<Animation>()[noseAnimationName].speed = OptionA ? -0.5f : 0.5f;
                goModelCockpit.GetComponent<Animation>()[noseAnimationName].speed = OptionA ? -0.5f : 0.5f;
                goModel.GetComponent<Animation>().Blend(noseAnimationName);
                goModelCockpit.GetComponent<Animation>().Blend(noseAnimationName);

                noseMoving = true;
                noseHalfAnimation = false;

                goAudioNose_Start.GetComponent<AudioSource>().Play();
                goAudioNose_Loop.GetComponent<AudioSource>().Play();
            }
        }
        else if (noseMoving)
        {
            noseMoving = false;
            noseOpened = !noseOpened;
            noseHalfAnimation = true;
        }
    }
    public bool NoseIsOpened()
    {
        // True only when the nose is settled; a moving or reversed nose is neither open nor
        // closed.
        return noseOpened && !noseMoving && !noseHalfAnimation;
    }
    public bool NoseIsClosed()
    {
        return !noseOpened && !noseMoving && !noseHalfAnimation;
    }

    /// <summary>
    /// Same state machine as AnimazioneNose, driven by OptionB and OptionBState, but it animates
    /// only goModel.
    /// </summary>
    private void AnimazionePedana()
    {
        // 0 - aprendo, 1 - chiudendo
        if (!Master.Replay)
        {
            if (pedanaMoving)
            {
                OptionBState = goModel.GetComponent<Animation>()[pedanaAnimationName].normalizedTime;
            }
            else
            {
                OptionBState = pedanaOpened ? 0 : 1;
            }
        }

        if (pedanaOpened || pedanaMoving)
        {
            for (int i = 0; i < 4; i++)
            {
                if (goEngineManager[i].CurrentEngineState == Engine.EngineState.Started)
                {
                    InputManager.ActiveInputManager.setEngineSwitch(i, false);
                    (Manager.instance.getControl("1_EngineSwitch" + (i + 1)) as SingleControlManager_Switch).Checked = false;
                }
            }
        }

        if (pedanaOpened != OptionB)
        {
            if (pedanaMoving)
            {
                if (!goModel.GetComponent<Animation>().IsPlaying(pedanaAnimationName))
                {
                    pedanaOpened = OptionB;
                    pedanaMoving = false;

                    goAudioPedana_End.GetComponent<AudioSource>().Play();
                    goAudioPedana_Loop.GetComponent<AudioSource>().Stop();
                }
            }
            else
            {
                if (OptionB)
                {
                    // Opening the pedana has the same requirements as the nose: landed at base or
                    // hangar, all four engines not started, speed at most 0.1.
                    if ((Stato != eAereoState.ATTERRATOBASE && Stato != eAereoState.ATTERRATOHANGAR) || (goEngineManager[0].CurrentEngineState == Engine.EngineState.Started || goEngineManager[1].CurrentEngineState == Engine.EngineState.Started || goEngineManager[2].CurrentEngineState == Engine.EngineState.Started || goEngineManager[3].CurrentEngineState == Engine.EngineState.Started || Velocita > 0.1f))
                    {
                        InputManager.ActiveInputManager.setAircraftOptionB(false);
                        return;
                    }
                }

                if (!pedanaHalfAnimation)
                {
                    goModel.GetComponent<Animation>()[pedanaAnimationName].normalizedTime = OptionB ? 1 : 0;
                }
                goModel.GetComponent<Animation>()[pedanaAnimationName].speed = OptionB ? -0.5f : 0.5f;
                goModel.GetComponent<Animation>().Blend(pedanaAnimationName);

                pedanaMoving = true;
                pedanaHalfAnimation = false;

                goAudioPedana_Start.GetComponent<AudioSource>().Play();
                goAudioPedana_Loop.GetComponent<AudioSource>().Play();
            }
        }
        else if (pedanaMoving)
        {
            pedanaMoving = false;
            pedanaOpened = !pedanaOpened;
            pedanaHalfAnimation = true;
        }
    }
    public bool PedanaIsOpened()
    {
        return pedanaOpened && !pedanaMoving && !pedanaHalfAnimation;
    }
    public bool PedanaIsClosed()
    {
        return !pedanaOpened && !pedanaMoving && !pedanaHalfAnimation;
    }

    /// <summary>
    /// 99999 marks "never set", so the first call snaps straight to the target instead of swinging
    /// from that value.
    /// </summary>
    private float lastAirBrakeAngle = 99999;
    protected override void SetAirbrake()
    {
        // Target pitch is -40 degrees times AirBrake, e.g. AirBrake 0.5 gives -20.
        float at = -AirBrake * 40f;

        if (at != lastAirBrakeAngle)
        {
            // Each call moves a fraction Time.deltaTime*2 of the remaining angle, then snaps once
            // within 0.01 so the angle stops changing and later calls are skipped.
            float current = Mathf.LerpAngle(lastAirBrakeAngle, at, Time.deltaTime * 2f);
            if (lastAirBrakeAngle == 99999)
            {
                current = at;
            }

            if (Mathf.Abs(current - at) < 0.01f)
            {
                current = at;
            }

            foreach (GameObject go in goSpoilersx)
                go.transform.localEulerAngles = new Vector3(current, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);

            lastAirBrakeAngle = current;
        }
    }

    /// <summary>
    /// The sentinel value forces the first call to write the AsseV surfaces.
    /// </summary>
    private float lastAssetV = -999999;
    protected override void SetTail()
    {
        // The sign is applied twice, so the left aileron gets +AsseH*30 on x and the right gets
        // -AsseH*30. For example, AsseH 0.5 gives 15 and -15 degrees.
        aileronLeftAngle = -AsseH * 30;
        aileronRightAngle = AsseH * 30;
        this.goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        this.goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
        float rudderAngle = -RudderValue * 15;
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudderAngle, goRudder.transform.localEulerAngles.z);
        // The four AsseV surfaces are written only when AsseV changes, each at AsseV*20 degrees on
        // x.
        if (AsseV != lastAssetV)
        {
            goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
            goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
            goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
            goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);
            lastAssetV = AsseV;
        }
    }

    public override void HideLandingGears()
    {
        // Disables the wheel objects and the extended-gear meshes; the gear is marked not visible.
        this.LandingGearVisible = false;
        this.wheelFrontScript.SetActive(false);
        this.wheelLeftScript.SetActive(false);
        this.wheelRightScript.SetActive(false);
        this.wheelBackScript.SetActive(false);

        foreach (GameObject go in goLandingMeshesOn) go.SetActive(false);
    }
    public override void ShowLandingGears()
    {
        this.LandingGearVisible = true;
        // A wheel is shown unless the gear is damaged and that wheel is the involved one. The back
        // wheel is always shown.
        this.wheelFrontScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || !(this.damageManager.gearInvolved == DamagesManager.GearInvolved.Front));
        this.wheelLeftScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || !(this.damageManager.gearInvolved == DamagesManager.GearInvolved.Left));
        this.wheelRightScript.SetActive(!this.damageManager.gear.isCurrentyDamaged || !(this.damageManager.gearInvolved == DamagesManager.GearInvolved.Right));
        this.wheelBackScript.SetActive(true);

        // A damaged side gear shifts the back wheel 0.245 toward that side. A damaged front gear
        // lifts the front wheel by 1.245 and moves it forward 1.145 from its stored position.
        if (this.damageManager.gear.isCurrentyDamaged)
        {
            if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
                wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
            else if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
                wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;

            if (this.damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
                wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
        }
        else
        {
            // With no damage, both wheels return to their stored positions.
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }

        foreach (GameObject go in goLandingMeshesOn) go.SetActive(true);
    }

    protected override void RenderInversor()
    {
        for (int i = 0; i < 4; i++)
        {
            // Each of the four engines eases toward the shared inversori value, or toward 0 when
            // that engine is not started.
            float newLerpingState = inversori;
            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
            {
                newLerpingState = 0f;
            }
            if (newLerpingState != inversorLerpingState[i])
            {
                // Moves a fraction Time.deltaTime of the gap each frame and snaps once within
                // 0.01, after which the transform is no longer rewritten.
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], newLerpingState, Time.deltaTime);
                if (Mathf.Abs(newLerpingState - inversorLerpingState[i]) < 0.01)
                {
                    inversorLerpingState[i] = newLerpingState;
                }
                // The first 0.2 of the state scales x and y from 1 to 1.06, and the remaining 0.8
                // slides the part forward by 0 to 1. For example, state 0.1 gives scale 1.03 and z
                // 0, while state 0.6 gives scale 1.06 and z 0.5.
                float sx = Mathf.Clamp01(inversorLerpingState[i] / 0.2f) * 0.06f + 1f;
                float z = Mathf.Clamp01((inversorLerpingState[i] - 0.2f) / 0.8f);
                this.InversorsPositive[i].localScale = new Vector3(sx, sx, 1f);
                this.InversorsPositive[i].localPosition = Vector3.forward * z;
            }
        }
    }

    public override void SetFlaps(float Value)
    {
        // The raw value is stored. The flap index and the aerodynamic numbers come from the band
        // it falls in, and FixedUpdate later animates the move toward that index.
        Flaps = Value;
        if (Value < 5)
        {
            // Band below 5: index 0, stall speed 75, no extra flap lift.
            targetFlapsPositionIndex = 0;
            StallSpeed = 75;
            CoefficienteAerodinamica = 120;
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 5 && Value < 12.5)
        {
            targetFlapsPositionIndex = 1;
            StallSpeed = 73;
            CoefficienteAerodinamica = 125;
            CoefficientePortanzaFlap = 0f;
        }
        else if (Value >= 12.5 && Value < 20)
        {
            // For example, Value 15 falls in 12.5 to 20, giving index 2, stall speed 71,
            // coefficient 130 and flap lift 0.1.
            targetFlapsPositionIndex = 2;
            StallSpeed = 71;
            CoefficienteAerodinamica = 130;
            CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20 && Value < 32.5)
        {
            targetFlapsPositionIndex = 3;
            StallSpeed = 69;
            CoefficienteAerodinamica = 145;
            CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value > 32.5)
        {
            // Above 32.5: index 4, with the lowest stall speed (67) and the highest coefficients
            // of the bands.
            targetFlapsPositionIndex = 4;
            StallSpeed = 67;
            CoefficienteAerodinamica = 160;
            CoefficientePortanzaFlap = 0.2f;
        }
    }
}
