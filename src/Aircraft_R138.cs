/*
 * Animates the flaps, spoilers, ailerons, rudder and landing gear of one aircraft model on top of
 * the shared Aircraft behaviour. SetFlaps turns a flap value into a target position index plus a
 * stall speed and coefficients. FixedUpdate then moves the flaps toward that index one clip at a
 * time, with start, loop and end sounds. SetAirbrake and SetTail rotate the meshes from the
 * current inputs. The landing-gear methods toggle the wheels and offset them according to gear
 * damage.
 */
using UnityEngine;






public class Aircraft_R138 : Aircraft
{
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		// -1 means the flaps have not been shown yet. The clip for the target index is blended
		// from its start at speed 3 to snap the pose.
		if (currenFlapsPositionIndex == -1)
		{
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
			currenFlapsPositionIndex = targetFlapsPositionIndex;

			lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3f;
			goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
		}
		
		if (targetFlapsPositionIndex != currenFlapsPositionIndex)
		{
			// Waits for the running clip to finish before starting another move, so quick changes
			// queue behind it.
			if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
			{
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();
				if (targetFlapsPositionIndex > currenFlapsPositionIndex)
				{
					// For example, 0 to 2 plays "flaps02" forward from normalized time 0.
					lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0f;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1f;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}
				else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
				{
					// A downward move plays the clip named lower index first, in reverse from time
					// 1, so 2 to 0 reuses "flaps02".
					lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1f;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1f;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}
				// Updated immediately, so the next target change depends only on whether the clip
				// is still playing.
				currenFlapsPositionIndex = targetFlapsPositionIndex;
			}
		}
		
		// The end sound follows once the clip has stopped and the loop sound is still running.
		if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
		{
			goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
	}

    /// <summary>
    /// Sentinel for no angle yet, so the first call jumps straight to the target.
    /// </summary>
    float lastAirBrakeAngle = 99999f;

    protected override void SetAirbrake()
    {
        // AirBrake 0.5 gives -25 degrees about each spoiler's local x axis.
        float angle = -AirBrake * 50f;

        if (angle != lastAirBrakeAngle)
        {
            // With a 0.02 s step, each call covers 4% of the remaining gap. The 0.01-degree snap
            // below ends the easing.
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
    /// Sentinel that forces the first goRudderV update.
    /// </summary>
    float lastAssetV = -999999;

    protected override void SetTail()
    {
        // Opposite aileron deflection. AsseH 1 gives -30 and 30, applied negated about x.
        aileronLeftAngle = -AsseH * 30f;
        aileronRightAngle = AsseH * 30f;
        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        var v = -RudderValue * 15f;
        // Only the single rudder mesh turns here. RudderValue 1 gives -15 degrees about y.
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, v, goRudder.transform.localEulerAngles.z);

        // Skips rewriting goRudderV and goRudderVb while AsseV is unchanged. AsseV 0.5 gives 10
        // degrees.
        if (AsseV != lastAssetV)
        {
            goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
            goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
            lastAssetV = AsseV;
        }

    }
    /// <summary>
    /// Indexed by flap position 0 to 4 in SetFlaps.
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
        // A wheel is turned off only when the gear is damaged and that wheel is the involved one.
        // The back wheel stays active in all cases.
        wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Front));
        wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Left));
        wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || (damageManager.gearInvolved != DamagesManager.GearInvolved.Right));
        wheelBackScript.SetActive(true);
        // Damage moves the back wheel 0.245 toward the damaged side, or lifts the front wheel by
        // 1.245 and moves it forward by 1.145. Undamaged gear restores both saved positions.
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
    /// Empty override, so calling it does nothing for this model.
    /// </summary>
    protected override void RenderInversor()
    {

    }

    public override void SetFlaps(float Value)
    {
        // Bands are: under 5 gives 0, 5 to under 12.5 gives 1, 12.5 to under 20 gives 2, 20 to
        // under 32.5 gives 3, and over 32.5 gives 4. Exactly 32.5 hits no branch and leaves the
        // index and coefficients as they were. For example, 25 gives index 3, StallSpeed 46 and
        // coefficient 14.0.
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
