/*
 * Animates one aircraft model's moving parts on top of the Aircraft base class. Each physics step,
 * after the base FixedUpdate, it moves the flap animation one transition at a time from
 * currenFlapsPositionIndex toward targetFlapsPositionIndex, with start, loop and end sounds.
 * SetFlaps picks that target index and also writes stall speed and two coefficients for the chosen
 * step. The SetAirbrake, SetTail and RenderInversor overrides turn or slide spoiler,
 * control-surface and inversor transforms from base-class input fields. ShowLandingGears and
 * HideLandingGears toggle wheel objects and gear meshes, using damageManager to disable or shift a
 * wheel when the gear is damaged.
 */
using UnityEngine;

public class Aircraft_R380 : Aircraft {
	
	//funzioni 3d
	
	private float lastAirBrakeAngle = 99999f;
	
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		
		// -1 means the flaps have not been placed yet. The clip "flaps"+index (e.g. "flaps2") is
		// started from 0 at triple speed to pose the model, and no flap sound is started on this
		// path.
		if(currenFlapsPositionIndex == -1)
		{
			currenFlapsPositionIndex = targetFlapsPositionIndex;
			lastFlapsAnimationName = "flaps"+currenFlapsPositionIndex;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
			goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
		}
		
		// A new transition starts only after the previous flap clip has stopped, so a target that
		// changes mid-move waits. The current index is updated when the move starts, not when it
		// ends.
		if(targetFlapsPositionIndex != currenFlapsPositionIndex)
		{
			if(lastFlapsAnimationName==null || goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)==false)
			{
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();

				// Clips are named lower index first. Moving 1→3 plays "flaps13" forward from
				// normalizedTime 0, while 3→1 plays the same "flaps13" backward from 1 at speed
				// -1.
				if(targetFlapsPositionIndex > currenFlapsPositionIndex)
				{
					lastFlapsAnimationName = "flaps"+currenFlapsPositionIndex+targetFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}
				else if(targetFlapsPositionIndex < currenFlapsPositionIndex)
				{
					lastFlapsAnimationName = "flaps"+targetFlapsPositionIndex+currenFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}
				
				currenFlapsPositionIndex = targetFlapsPositionIndex;
			}
		}
		
		// When the loop sound is still on but the flap clip has finished, the loop is swapped for
		// the closing sound.
		if(goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
		{
			goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
	}
	
	protected override void SetAirbrake()
	{
		// AirBrake 1 gives -40 degrees. Each call eases with LerpAngle at t = deltaTime*2, so
		// deltaTime 0.02 covers 4% of the remaining gap. Within 0.01 degrees it snaps to the
		// target, and the equality test then stops further transform writes.
		float targetAngle = -this.AirBrake*40;
		if(targetAngle != lastAirBrakeAngle)
		{
			float newAngle = Mathf.LerpAngle(lastAirBrakeAngle, targetAngle, Time.deltaTime*2);
			if(lastAirBrakeAngle == 99999f)
				newAngle = targetAngle;
			
			if(Mathf.Abs(newAngle - targetAngle) < 0.01f)
				newAngle = targetAngle;
			
			foreach(GameObject goSpoiler in goSpoilersx)
			{
				// Only the X rotation is replaced; Y and Z keep the spoiler's current local
				// angles.
				goSpoiler.transform.localEulerAngles =  new Vector3(newAngle, goSpoiler.transform.localEulerAngles.y, goSpoiler.transform.localEulerAngles.z);
			}
			
			lastAirBrakeAngle = newAngle;
		}
	}
	
	protected override void SetTail()
	{
		// With AsseH 0.5, left gets -15 and right 15. Both are negated when written, so the left
		// surface tilts +15 on X and the right -15, always in opposite directions.
		aileronLeftAngle = -this.AsseH*30;
		aileronRightAngle = this.AsseH*30;
		
		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z );
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z );
		
		// The rudder yaws -15 degrees per unit of RudderValue. goRudderV and goRudderVb below both
		// take AsseV*20 on X.
		float newRotation = -this.RudderValue*15;
		goRudder.transform.localEulerAngles =  new Vector3(goRudder.transform.localEulerAngles.x, newRotation, goRudder.transform.localEulerAngles.z);
		
		goRudderV.transform.localEulerAngles = new Vector3(this.AsseV*20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
		goRudderVb.transform.localEulerAngles = new Vector3(this.AsseV*20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
	}
	
	public override void HideLandingGears()
	{	
		this.LandingGearVisible = false;
		wheelFrontScript.SetActive(false);
		wheelLeftScript.SetActive(false);
		wheelRightScript.SetActive(false);
		wheelBackScript.SetActive(false);
		
		foreach(GameObject goLandingMeshOn in goLandingMeshesOn)
		{	
			goLandingMeshOn.SetActive(false);
		}
		
	}
	
	public override void ShowLandingGears()
	{
		this.LandingGearVisible = true;
		
		// A wheel object stays active unless the gear is damaged and gearInvolved names that
		// wheel. The back wheel is always enabled.
		wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
		wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
		wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
		wheelBackScript.SetActive(true);
		
		// With damaged gear, only the named wheel moves: Right or Left shifts the back wheel 0.245
		// along local X, and Front lifts the front wheel 1.245 and moves it 1.145 forward. Wheels
		// that are not named keep their current position until the undamaged branch restores both.
		if(damageManager.gear.isCurrentyDamaged)
		{
			if(damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
			{
				wheelBack.transform.localPosition = wheelBackPosition+Vector3.right*0.245f;
			}
			else if(damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
			{
				wheelBack.transform.localPosition = wheelBackPosition-Vector3.right*0.245f;
			}
			
			if(damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
			{
				wheelFront.transform.localPosition = wheelFrontPosition+Vector3.up*1.245f+Vector3.forward*1.145f;
			}
		}
		else
		{
			wheelBack.transform.localPosition = wheelBackPosition;
			wheelFront.transform.localPosition = wheelFrontPosition;
		}
		
		
		foreach(GameObject goLandingMeshOn in goLandingMeshesOn)
		{	
			goLandingMeshOn.SetActive(true);
		}
		
	}
	
	protected override void RenderInversor()
	{
		// Skips the first and last engine and maps engine i to InversorsPositive[i-1]. With four
		// engines, engines 1 and 2 drive entries 0 and 1.
		for(int enginesIndex=1; enginesIndex < goEngineManager.engines.Length-1; enginesIndex++)
		{
			// An engine that is not Started pulls its inversor back toward 0 whatever inversori
			// holds.
			float targetInv = this.inversori;
			
			if(goEngineManager.engines[enginesIndex].CurrentEngineState != Engine.EngineState.Started)
				targetInv = 0;
			
			if(targetInv != inversorLerpingState[enginesIndex])
			{
				
				// Eases by a fraction deltaTime per call and snaps within 0.01. localPosition is
				// replaced outright, so X and Y become 0 and Z is 0.4 times the state, e.g. 0.4 at
				// full.
				inversorLerpingState[enginesIndex] = Mathf.Lerp(inversorLerpingState[enginesIndex], targetInv, Time.deltaTime);
				if(Mathf.Abs(targetInv - inversorLerpingState[enginesIndex]) < 0.01)
					inversorLerpingState[enginesIndex] = targetInv;
				
				
				InversorsPositive[enginesIndex-1].localPosition = Vector3.forward * 0.4f * inversorLerpingState[enginesIndex];
			}
		}
		
	}
	
	
	public override void SetFlaps(float Value)
	{
		this.Flaps = Value;
		
		// Bands are half-open: under 5 is step 0, [5,12.5) is 1, [12.5,20) is 2, [20,32.5) is 3,
		// and 32.5 or more is 4. For example, 15 gives step 2 with stall speed 61. Negative input
		// lands in step 0, while NaN matches no band, so only Flaps changes.
		if(Value < 5)
		{	
			targetFlapsPositionIndex = 0;
			this.StallSpeed = 65;
			this.CoefficienteAerodinamica = 95;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if(Value >= 5 && Value < 12.5f)
		{
			targetFlapsPositionIndex = 1;
			this.StallSpeed = 63;
			this.CoefficienteAerodinamica = 150;
			this.CoefficientePortanzaFlap = 0.2f;
		}
		else if(Value >= 12.5f && Value < 20)
		{
			targetFlapsPositionIndex = 2;
			this.StallSpeed = 61;
			this.CoefficienteAerodinamica = 200;
			this.CoefficientePortanzaFlap = 0.4f;
		}
		else if(Value >= 20 && Value < 32.5f)
		{
			targetFlapsPositionIndex = 3;
			this.StallSpeed = 59;
			this.CoefficienteAerodinamica = 300;
			this.CoefficientePortanzaFlap = 0.6f;
		}
		else if(Value >= 32.5f)
		{
			targetFlapsPositionIndex = 4;
			this.StallSpeed = 57;
			this.CoefficienteAerodinamica = 400;
			this.CoefficientePortanzaFlap = 0.8f;
		}
	}
}
