/*
 * Drives the flap, spoiler, aileron, rudder and landing-gear meshes of one aircraft model on top
 * of the shared Aircraft behaviour. SetFlaps maps a flap value to a position index, a stall speed
 * and coefficients. FixedUpdate then plays the animation clip that moves the flaps from the
 * current index to that target, with start, loop and end sounds. SetAirbrake and SetTail turn the
 * meshes from the current inputs. The landing-gear methods show or hide the wheels and shift them
 * when the gear is damaged.
 */
using UnityEngine;







public class Aircraft_OG60 : Aircraft
{
    /// <summary>
    /// Turned together with goRudder in SetTail.
    /// </summary>
    public GameObject goRudderL;
    public GameObject goRudderR;
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // -1 marks flaps not yet shown. The first step snaps to the target by blending that
        // index's clip from its start at triple speed.
        if (currenFlapsPositionIndex == -1)
        {
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;

            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
            if (!string.IsNullOrEmpty(lastFlapsAnimationName))
            {
                goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f;
                goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3f;
                goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
            }
        }

        // A new move starts only after the previous clip has stopped, so a change made mid-move
        // waits its turn.
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    // An upward move plays the clip named lower index then higher index, forward.
                    // For example, 1 to 3 plays "flaps13" from its start.
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1f;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // A downward move reuses the same low-high clip backward from its end, so 3 to
                    // 1 also plays "flaps13", at speed -1.
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1f;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1f;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                // Set at once rather than when the clip ends, so the IsPlaying test above is what
                // holds back further moves.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }

        // Once the flap clip stops, the loop sound is cut and the end sound plays.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Sentinel meaning no angle has been applied yet; the first call snaps the spoilers straight
    /// to the target.
    /// </summary>
    float lastAirBrakeAngle = 99999f;

    protected override void SetAirbrake()
    {
        // An AirBrake input of 1 gives -50 degrees about each spoiler's local x axis.
        float angle = -AirBrake * 50f;

        if (angle != lastAirBrakeAngle)
        {
            // Eases toward the target by deltaTime times 2 of the gap on each call. The snap
            // within 0.01 degrees lets the inequality test stop further updates once the spoilers
            // settle.
            float value = Mathf.LerpAngle(lastAirBrakeAngle, angle, Time.deltaTime * 2f);
            if (lastAirBrakeAngle == 99999f)
            {
                value = angle;
            }
            if (Mathf.Abs(value - angle) < 0.01f)
            {
                value = angle;
            }

            foreach (GameObject go in goSpoilersx)
            {
                go.transform.localEulerAngles = new Vector3(value, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
            }

            lastAirBrakeAngle = value;
        }
    }

    /// <summary>
    /// Sentinel that forces the goRudderV update on the first call.
    /// </summary>
    float lastAssetV = -999999;

    protected override void SetTail()
    {
        // The two ailerons move in opposite directions. AsseH 0.5 gives -15 and 15, which are
        // applied negated as 15 and -15 about x.
        aileronLeftAngle = -AsseH * 30f;
        aileronRightAngle = AsseH * 30f;
        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        var v = -RudderValue * 15f;
        // The chained assignment gives goRudderL and goRudderR the x and z of goRudder as well,
        // not their own.
        goRudder.transform.localEulerAngles = goRudderL.transform.localEulerAngles = goRudderR.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, v, goRudder.transform.localEulerAngles.z);

        // goRudderV and goRudderVb are rewritten only when the input changes. AsseV 1 gives 20
        // degrees about x.
        if (AsseV != lastAssetV)
        {
            goRudderV.transform.localEulerAngles = new Vector3(AsseV*20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
            goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
            lastAssetV = AsseV;
        }
        
    }
    /// <summary>
    /// One entry per flap index from 0 to 4, read by SetFlaps.
    /// </summary>
    public float[] CoefficienteAerodinamicitaPerFlaps = new float[] { 12.5f, 13.0f, 13.5f, 14.0f, 14.5f };

    public override void HideLandingGears()
    {
        LandingGearVisible = false;
        wheelFrontScript.SetActive(false);
        wheelLeftScript.SetActive(false);
        wheelRightScript.SetActive(false);
        wheelBackScript.SetActive(false);

        foreach (var go in goLandingMeshesOn)
        {
            go.SetActive(false);
        }
    }

    public override void ShowLandingGears()
    {
        LandingGearVisible = true;
        // Each of these wheels stays active unless the gear is damaged and that wheel is the one
        // involved. The back wheel is always active.
        wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Front));
        wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Left));
        wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Right));
        wheelBackScript.SetActive(true);
        // Right or left damage shifts the back wheel 0.245 toward that side. Front damage lifts
        // the front wheel by 1.245 and moves it 1.145 forward. A wheel not tied to the involved
        // gear keeps its current position.
        if (damageManager.gear.isCurrentyDamaged)
        {
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
            {
                wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
            }
            else if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
            {
                wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;
            }
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
            {
                wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
            }
        }
        else
        {
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }
        foreach (var go in goLandingMeshesOn)
        {
            go.SetActive(true);
        }
    }



    /// <summary>
    /// Empty override, so the call does nothing on this model.
    /// </summary>
    protected override void RenderInversor()
    {

    }

    public override void SetFlaps(float Value)
    {
        // The bands are: below 5 gives index 0, 5 to under 12.5 gives 1, 12.5 to under 20 gives 2,
        // 20 to under 32.5 gives 3, and above 32.5 gives 4. A value of exactly 32.5 matches no
        // band, so only Flaps changes. SetFlaps(15) gives index 2, StallSpeed 48, coefficient 13.5
        // and CoefficientePortanzaFlap 0.1.
        Flaps = Value;
        if (Value < 5)
        {
            targetFlapsPositionIndex = 0;
            StallSpeed = 52;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0;
        }
        else if (Value >= 5 && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;
            StallSpeed = 50;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0;
        }
        else if (Value >= 12.5f && Value < 20)
        {
            targetFlapsPositionIndex = 2;
            StallSpeed = 48;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.1f;
        }
        else if (Value >= 20 && Value < 32.5f)
        {
            targetFlapsPositionIndex = 3;
            StallSpeed = 46;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.15f;
        }
        else if (Value > 32.5f)
        {
            targetFlapsPositionIndex = 4;
            StallSpeed = 44;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.20f;
        }
    }
}
