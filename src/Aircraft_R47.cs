/*
 * Drives the visible and audible state of an aircraft model derived from Aircraft. After the base
 * FixedUpdate, each step advances the flap animation toward the index chosen by SetFlaps, playing
 * flap start, loop and end sounds around each transition. SetFlaps also sets stall speed and two
 * coefficients per flap step. SetAirbrake eases spoiler angles, SetTail writes control-surface
 * rotations, and RenderInversor slides one inversor per engine. The landing-gear methods enable or
 * disable wheel objects and gear meshes, and move or drop a wheel according to damageManager.
 */
using UnityEngine;

public class Aircraft_R47 : Aircraft {
	
	//funzioni 3d
	
	private float lastAirBrakeAngle = 99999f;
	
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		
		// Initial placement: when the index is still -1, the single-position clip "flaps"+index is
		// run from the start at speed 3 to pose the flaps, with no sound.
		if(currenFlapsPositionIndex == -1)
		{
			currenFlapsPositionIndex = targetFlapsPositionIndex;
			lastFlapsAnimationName = "flaps"+currenFlapsPositionIndex;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
			goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
		}
		
		if(targetFlapsPositionIndex != currenFlapsPositionIndex)
		{
			// Transitions never overlap: a pending target waits until the last clip stops playing.
			// currenFlapsPositionIndex is set as soon as the new clip begins.
			if(lastFlapsAnimationName==null || goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)==false)
			{
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();

				// One clip serves both directions, named by the smaller then the larger index. For
				// 0→2, "flaps02" plays forward; for 2→0, the same clip runs backward from its end
				// at speed -1.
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
		
		// Runs every step, so the closing sound fires on the first step after the flap clip stops
		// while the loop is still sounding.
		if(goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
		{
			goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
	}
	
	protected override void SetAirbrake()
	{
		// Full AirBrake is -40 degrees. LerpAngle with t = deltaTime*2 moves a fraction of the
		// remaining gap per call, e.g. 4% at deltaTime 0.02. A gap under 0.01 snaps, so the angle
		// settles exactly and the method then does nothing until AirBrake changes.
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
				// Writes X only, keeping each spoiler's Y and Z local angles.
				goSpoiler.transform.localEulerAngles =  new Vector3(newAngle, goSpoiler.transform.localEulerAngles.y, goSpoiler.transform.localEulerAngles.z);
			}
			
			lastAirBrakeAngle = newAngle;
		}
	}
	
	protected override void SetTail()
	{
		// The two angles have opposite signs and are negated again when written, so AsseH 1 puts
		// +30 on the left X and -30 on the right.
		aileronLeftAngle = -this.AsseH*30;
		aileronRightAngle = this.AsseH*30;
		
		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z );
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z );
		
		// RudderValue 1 gives -15 degrees of local Y on goRudder. AsseV drives both goRudderV and
		// goRudderVb to the same X angle, 20 per unit.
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

		// Each front, left or right wheel object is disabled only when the gear is damaged and
		// gearInvolved points at it. The back one is enabled in every case.
		wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
		wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
		wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
		wheelBackScript.SetActive(true);
		
		// Damaged gear moves only the named wheel: Right or Left shifts the back wheel by 0.245 on
		// local X, and Front moves the front wheel up 1.245 and forward 1.145. Without damage,
		// both wheels return to their stored positions.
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
		// Covers every engine, so inversorLerpingState and InversorsPositive need at least as many
		// entries as goEngineManager.engines.
		for(int enginesIndex=0; enginesIndex < goEngineManager.engines.Length; enginesIndex++)
		{
			float targetInv = this.inversori;
			
			// A stopped or starting engine targets 0, so its inversor retracts even while
			// inversori is set.
			if(goEngineManager.engines[enginesIndex].CurrentEngineState != Engine.EngineState.Started)
				targetInv = 0;
			
			if(targetInv != inversorLerpingState[enginesIndex])
			{
				
				// Moves a deltaTime fraction of the gap per call, snaps under 0.01, then places
				// the inversor 0.4 times the state along local Z. X and Y are zeroed.
				inversorLerpingState[enginesIndex] = Mathf.Lerp(inversorLerpingState[enginesIndex], targetInv, Time.deltaTime);
				if(Mathf.Abs(targetInv - inversorLerpingState[enginesIndex]) < 0.01)
					inversorLerpingState[enginesIndex] = targetInv;
				
				
				InversorsPositive[enginesIndex].localPosition = Vector3.forward * 0.4f * inversorLerpingState[enginesIndex];
			}
		}
		
	}
	
	
	public override void SetFlaps(float Value)
	{
		this.Flaps = Value;
		
		// Flap value to step: below 5 is 0, 5 to under 12.5 is 1, 12.5 to under 20 is 2, 20 to
		// under 32.5 is 3, and 32.5 up is 4. A value of 25 gives step 3, stall speed 59 and
		// coefficients 300 and 0.6. NaN fails every test and leaves everything but Flaps as it
		// was.
		if(Value < 5f)
		{	
			targetFlapsPositionIndex = 0;
			this.StallSpeed = 65;
			this.CoefficienteAerodinamica = 95;
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if(Value >= 5f && Value < 12.5f)
		{
			targetFlapsPositionIndex = 1;
			this.StallSpeed = 63;
			this.CoefficienteAerodinamica = 150;
			this.CoefficientePortanzaFlap = 0.2f;
		}
		else if(Value >= 12.5f && Value < 20f)
		{
			targetFlapsPositionIndex = 2;
			this.StallSpeed = 61;
			this.CoefficienteAerodinamica = 200;
			this.CoefficientePortanzaFlap = 0.4f;
		}
		else if(Value >= 20f && Value < 32.5f)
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
