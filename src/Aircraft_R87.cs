/*
 * Poses one aircraft model's moving parts on top of the shared Aircraft base and maps a flap
 * setting to flight values. SetFlaps picks a target flap index and sets that index's stall speed
 * and coefficients, which are higher here than for the other models. FixedUpdate then closes the
 * gap between the target and current index by playing a flap clip with start, loop and end sounds.
 * SetAirbrake, SetTail and RenderInversor turn base-class input values into local angles or
 * positions, easing or caching so unchanged input writes nothing. ShowLandingGears and
 * HideLandingGears toggle wheels and offset the ones the damage manager reports as damaged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Aircraft_R87 : Aircraft
{
    public GameObject goRudderV2;
    public GameObject goRudderV2b;

    /// <summary>
    /// Last spoiler angle written; 99999 marks "never set", so the first SetAirbrake call jumps to
    /// the target instead of easing from this value.
    /// </summary>
    float lastAirBrakeAngle = 99999f;
    /// <summary>
    /// Last AsseV applied to the pitch surfaces; starting at -999999 makes the first SetTail call
    /// pose them unless AsseV equals that value.
    /// </summary>
    float lastAssetV = -999999f;
    /// <summary>
    /// One coefficient per flap index 0 to 4, from 95 up to 160; SetFlaps reads index 4, so at
    /// least five entries are needed.
    /// </summary>
    public float[] CoefficienteAerodinamicitaPerFlaps = { 95.0f, 100f, 120f, 140f, 160.0f };
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // Index -1 means the flaps have not been placed: the current index comes straight from the
        // target and its single-position clip, e.g. "flaps0", blends in at triple speed with no
        // flap sound.
        if (currenFlapsPositionIndex == -1)
        {
            // Inizializzo i flap
            print("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
        }


        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            // A transition starts only after the previous clip stops, so a target changed
            // mid-motion is picked up once the running clip ends.
            if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    // Deploying plays the clip named lower index then higher, forwards: 0 to 2
                    // plays "flaps02" from normalizedTime 0.
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    // Retracting plays that lower-then-higher clip backwards from its end: 2 to 0
                    // plays "flaps02" from 1 at speed -1.
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }
                // The index is committed as the clip starts; the IsPlaying check above, not this
                // value, delays the next transition.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }


        }

        // Runs every tick: on the first tick after the clip stops while the loop sound still
        // plays, the loop stops and the end sound plays.
        if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
            goAudioFlap_End.GetComponent<AudioSource>().Play();
        }

    }




    /// <summary>
    /// Eases every spoiler's local X angle toward -AirBrake × 60 degrees (AirBrake 1 gives -60) and
    /// writes nothing once the stored angle equals the target.
    /// </summary>
    protected override void SetAirbrake()
    {
        var target = -AirBrake * 60;
        if (target != lastAirBrakeAngle)
        {
            // Each call covers 2 × deltaTime of the remaining angle, e.g. 0.04 of it at a 0.02 s
            // step, so motion slows near the target.
            var currentAngle = Mathf.LerpAngle(lastAirBrakeAngle, target, Time.deltaTime * 2f);
            if (lastAirBrakeAngle == 99999f)
                currentAngle = target;
            // Snapping within 0.01 degrees lets the stored angle reach the target exactly, so
            // later calls stop rewriting the spoilers.
            if (Mathf.Abs(currentAngle - target) < 0.01f)
                currentAngle = target;
            foreach (var g in goSpoilersx)
            {
                g.transform.localEulerAngles = new Vector3(currentAngle, g.transform.localEulerAngles.y, g.transform.localEulerAngles.z);
            }

            lastAirBrakeAngle = currentAngle;
        }

    }



    protected override void SetTail()
    {
        // The ailerons are opposite and negated when written: AsseH -0.5 gives the left one an X
        // angle of -15 and the right one 15.
        aileronLeftAngle = AsseH * -30;
        aileronRightAngle = AsseH * 30;

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);

        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        var angle = -RudderValue * 15.0f;
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, angle, goRudder.transform.localEulerAngles.z);

        // The ailerons and rudder (yaw -RudderValue × 15) update every call; the four pitch
        // surfaces change only when AsseV changes, each to AsseV × 20, e.g. 0.25 gives 5 degrees.
        if (AsseV == lastAssetV)
            return;

        goRudderV.transform.localEulerAngles = new Vector3(
            AsseV * 20f,
            goRudderV.transform.localEulerAngles.y,
            goRudderV.transform.localEulerAngles.z);
        goRudderVb.transform.localEulerAngles = new Vector3(
            AsseV * 20f,
            goRudderVb.transform.localEulerAngles.y,
            goRudderVb.transform.localEulerAngles.z);

        goRudderV2.transform.localEulerAngles = new Vector3(
            AsseV * 20f,
            goRudderV2.transform.localEulerAngles.y,
            goRudderV2.transform.localEulerAngles.z);
        goRudderV2b.transform.localEulerAngles = new Vector3(
            AsseV * 20f,
            goRudderV2b.transform.localEulerAngles.y,
            goRudderV2b.transform.localEulerAngles.z);

        lastAssetV = AsseV;
    }

    #region Gears
    public override void HideLandingGears()
    {
        LandingGearVisible = false;
        wheelFrontScript.SetActive(false);
        wheelLeftScript.SetActive(false);
        wheelRightScript.SetActive(false);
        wheelBackScript.SetActive(false);
        foreach (var mesh in goLandingMeshesOn)
        {
            mesh.SetActive(false);
        }

    }
    public override void ShowLandingGears()
    {
        LandingGearVisible = true;
        // Without gear damage all wheels return; with damage, only the wheel named by gearInvolved
        // among front, left and right stays off.
        wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Front));
        wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Left));
        wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Right));
        // The back wheel stays enabled; a damaged side gear instead shifts it 0.245 along local X,
        // plus for Right and minus for Left.
        wheelBackScript.SetActive(true);
        if (damageManager.gear.isCurrentyDamaged)
        {
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
            {
                wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * .245f;
            }
            else if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
            {

                wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * .245f;
            }
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
            {

                // A damaged front gear moves the front wheel 1.245 up and 1.145 forward of its
                // stored position.
                wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
            }
        }
        else
        {
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }
        foreach (var mesh in goLandingMeshesOn)
        {
            mesh.SetActive(true);
        }
    }
    #endregion

    protected override void RenderInversor()
    {
        // Lerp state and inversor transform are both indexed per engine, so both arrays must be at
        // least as long as the engine list.
        for (int i = 0; i < goEngineManager.engines.Length; i++)
        {
            float inversoriTemp = inversori;
            // An engine not in the Started state is eased back to 0 whatever the inversor input.
            if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
            {
                inversoriTemp = 0;
            }
            
            if (inversoriTemp != inversorLerpingState[i])
            {
                // Each call covers deltaTime of the gap: from 0 toward 1 at a 0.02 s step the
                // state becomes 0.02, and it snaps once within 0.01.
                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], inversoriTemp, Time.deltaTime);
                if (Mathf.Abs(inversoriTemp - inversorLerpingState[i]) < 0.01)
                {
                    inversorLerpingState[i] = inversoriTemp;
                }

                // Full deployment (state 1) slides the inversor 0.4 units along local forward.
                this.InversorsPositive[i].localPosition = Vector3.forward * .4f * inversorLerpingState[i];
            }

        }
    }

    /// <summary>
    /// Set Flaps
    /// </summary>
    public override void SetFlaps(float Value)
    {
        // Stores the raw value, then picks a band; e.g. 15 gives index 2, stall speed 68,
        // coefficient 120 and lift 0.1.
        Flaps = Value;

        // Bands are below 5, 5 to 12.5, 12.5 to 20, 20 to 32.5 and 32.5 up, lower bounds
        // inclusive; NaN matches none, so only Flaps changes.
        if (Value < 5.0f)
        {
            targetFlapsPositionIndex = 0;
            StallSpeed = 70.0f;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.0f;
        }
        else
        if (Value >= 5.0f && Value < 12.5f)
        {
            targetFlapsPositionIndex = 1;
            StallSpeed = 69.0f;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.0f;
        }
        else
        if (Value >= 12.5f && Value < 20.0f)
        {
            targetFlapsPositionIndex = 2;
            StallSpeed = 68.0f;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.1f;
        }
        else
        if (Value >= 20.0f && Value < 32.5f)
        {
            targetFlapsPositionIndex = 3;
            StallSpeed = 66.0f;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.15f;
        }
        else
        if (Value >= 32.5f)
        {
            targetFlapsPositionIndex = 4;
            StallSpeed = 64.0f;
            CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            CoefficientePortanzaFlap = 0.20f;
        }
    }
}
