/*
 * Animates one aircraft model's flaps, spoilers, ailerons, rudder, two AsseV surfaces, landing
 * gear and thrust reverser pairs from base Aircraft values, and maps a flap setting to one of five
 * detents. SetFlaps comes from the base class here. FixedUpdate plays the clip between the current
 * and target detents with its sounds, once per finished clip. The spoilers ease toward their
 * target with a sentinel start value. SetTail writes every surface on each call, and each engine
 * drives two reverser pairs by rotation.
 */
using UnityEngine;

public class Aircraft_R340 : Aircraft {
	/// <summary>
	/// 99999 marks that no spoiler angle has been written yet, so the first SetAirbrake call snaps
	/// to the target.
	/// </summary>
	private float lastAirBrakeAngle = 99999f;

	protected override void Awake() {
		base.Awake();
	}
	
	protected override void FixedUpdate(){
		base.FixedUpdate();
		
		//aggiornamento del corretto flap se non definito
		if(currenFlapsPositionIndex == -1) {
			// When the index is -1 there is no pose yet. The static clip for the target is blended
			// in at triple speed and the target becomes current, with no sound.
			currenFlapsPositionIndex = targetFlapsPositionIndex;
			lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
			goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
		}
		
		//Flaps
		if(targetFlapsPositionIndex!=currenFlapsPositionIndex) {
			// Waits for the running clip to stop before starting another transition, so the target
			// seen at that moment is used.
			if(lastFlapsAnimationName==null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)) {
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();

				if(targetFlapsPositionIndex>currenFlapsPositionIndex) {
					// For an upward move such as 1 to 4, "flaps14" plays forward from time 0.
					lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}else if(targetFlapsPositionIndex<currenFlapsPositionIndex) {
					// For a downward move such as 4 to 1, the same "flaps14" plays backward from
					// its end.
					lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}
				// The target is marked current when the clip starts, so the IsPlaying check is
				// what orders transitions.
				currenFlapsPositionIndex = targetFlapsPositionIndex;

			}
		}
		
		//stop dell'audio corretta
		if(goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)) {
			// After the clip stops, the loop sound is replaced by the end sound, once per
			// transition.
			goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
		
		
		
		
	}
	
	protected override void SetAirbrake() {
		// This model opens its spoilers to 40 degrees at full AirBrake. AirBrake 0.5 gives -20.
		float targetAngle = -AirBrake * 40;
		if(targetAngle!=lastAirBrakeAngle) {
			// Moves a Time.deltaTime * 2 share of the remaining wrapped angle each call.
			float nextAngle = Mathf.LerpAngle(lastAirBrakeAngle, targetAngle, Time.deltaTime * 2);
			if(lastAirBrakeAngle==99999) nextAngle = targetAngle;
			// The 0.01 degree snap lets lastAirBrakeAngle reach the target exactly and stop
			// rewriting.
			if(Mathf.Abs(nextAngle - targetAngle)<0.01f) nextAngle = targetAngle;
			
 			foreach(GameObject goSpoileri in goSpoilersx) {
				goSpoileri.transform.localEulerAngles = new Vector3(nextAngle, goSpoileri.transform.localEulerAngles.y, goSpoileri.transform.localEulerAngles.z);
			}
			
			lastAirBrakeAngle = nextAngle;
		}
	}
	
	protected override void SetTail() {
		// Ailerons deflect up to 30 degrees in opposite directions. AsseH -1 writes X -30 on the
		// left and 30 on the right.
		aileronLeftAngle = -AsseH * 30;
		aileronRightAngle = AsseH * 30;
		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
		float rudderAngle = -RudderValue*15;
		goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudderAngle, goRudder.transform.localEulerAngles.z);
		// Both AsseV surfaces are rewritten on every call with X = AsseV * 20, with no change
		// check.
		goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
		goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
	}
	
	public override void HideLandingGears() {
		LandingGearVisible = false;
		wheelFrontScript.SetActive(false);
		wheelLeftScript.SetActive(false);
		wheelRightScript.SetActive(false);
		wheelBackScript.SetActive(false);
		// Hides all four wheels and each mesh in goLandingMeshesOn.
		foreach(GameObject goMesh in goLandingMeshesOn) goMesh.SetActive(false);
	}
	
	public override void ShowLandingGears() {
		LandingGearVisible = true;
		// With gear damage, only the involved wheel stays hidden. The back wheel always shows.
		wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Front);
		wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Left);
		wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Right);
		wheelBackScript.SetActive(true);

		


		// Right or Left damage shifts the back wheel 0.245 along local X toward that side. Front
		// damage moves the front wheel 1.245 up and 1.145 forward. Other wheels keep their
		// position.
		if(damageManager.gear.isCurrentyDamaged) {
			if(damageManager.gearInvolved == DamagesManager.GearInvolved.Right){
				wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
			}else if(damageManager.gearInvolved == DamagesManager.GearInvolved.Left){
				wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;
			}
			if(damageManager.gearInvolved == DamagesManager.GearInvolved.Front ){
				wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward*1.145f;
			}
			
		} else {
			wheelBack.transform.localPosition = wheelBackPosition;
			wheelFront.transform.localPosition = wheelFrontPosition;
		}
		
				
		
		foreach(GameObject goMesh in goLandingMeshesOn) goMesh.SetActive(true);
	}
	
	protected override void RenderInversor () {
		//animazione rotismi inversori
		for(int i=0; i<goEngineManager.engines.Length; i++) {
			// Engines that are not Started ease their reversers back to 0.
			float invVal = inversori;
			if(goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started) {
				invVal = 0;
			}
			if(invVal != inversorLerpingState[i]){
				// Eases by a Time.deltaTime share and snaps within 0.01, so updates end once the
				// target is reached.
				inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], invVal, Time.deltaTime);
				if(Mathf.Abs(invVal - inversorLerpingState[i]) < 0.01) inversorLerpingState[i] = invVal;
				
				// Each engine owns two pairs, at indexes i*2 and i*2+1, so engine 1 uses 2 and 3.
				// Both arrays need twice engines.Length entries.
				for(int a=0; a<2; a++) {
					// The two halves of each pair turn in opposite directions about local Y, up to
					// 24 degrees. A state of 0.5 gives -12 and 12.
					InversorsNegative[i*2+a].localEulerAngles = -Vector3.up * 24 * inversorLerpingState[i];
					InversorsPositive[i*2+a].localEulerAngles =  Vector3.up * 24 * inversorLerpingState[i];
				}
			}
		}
	}
}
