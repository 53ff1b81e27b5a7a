/*
 * Animates one aircraft model's flaps, spoilers, ailerons, rudder, four AsseV surfaces, landing
 * gear and thrust reverser parts from values in the base Aircraft class. It also turns a flap
 * setting into one of five detent indexes with stall speed and coefficients. SetFlaps sets only
 * the target index. FixedUpdate then runs the clip between the current and target detents and the
 * flap sounds. Fields holding the last applied spoiler angle and AsseV start at values outside
 * normal input so the first update always writes.
 */
using UnityEngine;

public class Aircraft_R320 : Aircraft {
	public GameObject goRudderV2;
	public GameObject goRudderV2b;
	/// <summary>
	/// Start value 99999 marks that no spoiler angle has been written, which makes the first
	/// SetAirbrake call snap to the target.
	/// </summary>
	private float lastAirBrakeAngle = 99999f;
	/// <summary>
	/// Holds the last AsseV written to the four AsseV objects. It starts far from normal input so
	/// the first SetTail call writes them.
	/// </summary>
	private float lastAssetV = -999999f;
	/// <summary>
	/// Indexed by flap detent 0 to 4 in SetFlaps, so it needs five entries.
	/// </summary>
	public float[] CoefficienteAerodinamicitaPerFlaps = new float[]{12.5f, 13f, 13.5f, 14f, 14.5f};

	
	protected override void FixedUpdate(){
		base.FixedUpdate();
		
		//aggiornamento del corretto flap se non definito
		if(currenFlapsPositionIndex == -1) {
			Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
			// The -1 index means no flap pose is set yet. The static clip "flaps" plus the target
			// index is blended in at triple speed, and the target is adopted as current without
			// sounds.
			currenFlapsPositionIndex = targetFlapsPositionIndex;
			lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
			goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);

		}

		//Flaps
		if(targetFlapsPositionIndex!=currenFlapsPositionIndex) {
			// Transitions never overlap. A new one starts only once the last clip has stopped,
			// using whatever target is set then.
			if(lastFlapsAnimationName==null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)) {
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();

				if(targetFlapsPositionIndex>currenFlapsPositionIndex) {
					// Going up, for example from 0 to 2, plays "flaps02" forward from time 0.
					lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}else if(targetFlapsPositionIndex<currenFlapsPositionIndex) {
					// Going down, for example from 2 to 0, plays the same "flaps02" backward from
					// its end at speed -1.
					lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}
				// The index becomes current as soon as the clip starts, so a later target change
				// compares against it.
				currenFlapsPositionIndex = targetFlapsPositionIndex;

			}
		}

		//stop dell'audio corretta
		if(goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)) {
			// When the clip is no longer playing, the loop sound is stopped and the end sound
			// plays once per transition.
			goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
		
				


	}
	
	protected override void SetAirbrake() {
		// Full AirBrake gives -60 degrees of X rotation on every spoiler.
		float targetAngle = -AirBrake * 60;
		if(targetAngle!=lastAirBrakeAngle) {
			// Eases by a Time.deltaTime * 2 share of the gap each call, wrapping around 360
			// degrees.
			float nextAngle = Mathf.LerpAngle(lastAirBrakeAngle, targetAngle, Time.deltaTime * 2);
			if(lastAirBrakeAngle==99999) nextAngle = targetAngle;
			// Snapping once within 0.01 degrees lets the outer check end further writes.
			if(Mathf.Abs(nextAngle - targetAngle)<0.01f) nextAngle = targetAngle;
			
			foreach(GameObject goSpoileri in goSpoilersx) {
				goSpoileri.transform.localEulerAngles = new Vector3(nextAngle, goSpoileri.transform.localEulerAngles.y, goSpoileri.transform.localEulerAngles.z);
			}
			
			lastAirBrakeAngle = nextAngle;
		}
	}
	
	protected override void SetTail() {
		// For AsseH 1, the left aileron stores -30 and gets X 30, and the right stores 30 and gets
		// X -30.
		aileronLeftAngle = -AsseH * 30;
		aileronRightAngle = AsseH * 30;
		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
		// A RudderValue of 1 turns the rudder to -15 degrees about local Y.
		float rudderAngle = -RudderValue*15;
		goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudderAngle, goRudder.transform.localEulerAngles.z);

		// Skips the four AsseV writes when the value is unchanged. The lines above still run on
		// every call.
		if(AsseV==lastAssetV) return;
		// All four objects get the same X rotation, AsseV * 20, keeping their Y and Z.
		goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
		goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
		goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
		goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);
		lastAssetV = AsseV;
	}
	
	public override void HideLandingGears() {
		// Hides every wheel object and landing mesh.
		LandingGearVisible = false;
		wheelFrontScript.SetActive(false);
		wheelLeftScript.SetActive(false);
		wheelRightScript.SetActive(false);
		wheelBackScript.SetActive(false);
		foreach(GameObject goMesh in goLandingMeshesOn) goMesh.SetActive(false);
	}
	
	public override void ShowLandingGears() {
		LandingGearVisible = true;
		// A wheel is shown unless gear damage is active and it is the involved wheel. The back
		// wheel is shown in every case.
		wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Front);
		wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Left);
		wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Right);
		wheelBackScript.SetActive(true);
	
		


		// Damage to Right or Left shifts the back wheel 0.245 toward that side along local X.
		// Damage to Front moves the front wheel 1.245 up and 1.145 forward. Other wheels keep
		// their current position.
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
			// With no damage, both wheels go back to their stored base positions.
			wheelBack.transform.localPosition = wheelBackPosition;
			wheelFront.transform.localPosition = wheelFrontPosition;
		}

				



		
		foreach(GameObject goMesh in goLandingMeshesOn) goMesh.SetActive(true);
	}

	protected override void RenderInversor () {
		//animazione rotismi inversori
		for(int i=0; i<goEngineManager.engines.Length; i++) {
			// An engine that is not Started gets a reverser target of 0.
			float invVal = inversori;
			if(goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started) {
				invVal = 0;
			}
			if(invVal != inversorLerpingState[i]){
				
				// Eases by a Time.deltaTime share per call. Arrays are indexed per engine and must
				// cover engines.Length.
				inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], invVal, Time.deltaTime);
				
				// Snapping within 0.01 lets the inequality check stop updates.
				if(Mathf.Abs(invVal - inversorLerpingState[i]) < 0.01) inversorLerpingState[i] = invVal;
				
				// Sets the local position outright to forward times 0.4 times the state. A state
				// of 1 gives 0.4 units.
				InversorsPositive[i].localPosition = Vector3.forward * 0.4f * inversorLerpingState[i];
			}
		}
	}

	public override void SetFlaps(float Value){
		// Five bands with edges at 5, 12.5, 20 and 32.5 give indexes 0 to 4. Stall speeds run 58,
		// 56, 54, 52, 50 and coefficients come from the array.
		Flaps = Value;
		if(Value < 5f){
			targetFlapsPositionIndex = 0;
			StallSpeed = 58f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0f;
		}else 
		if(Value >= 5f && Value < 12.5f){
			targetFlapsPositionIndex = 1;
			StallSpeed = 56f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0.0f;
		}else 
		if(Value >= 12.5f && Value < 20f){
			targetFlapsPositionIndex =2;
			StallSpeed = 54f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0.1f;
		}else 
		if(Value >= 20f && Value < 32.5f){
			// Value 25 lands here: index 3, StallSpeed 52, coefficient 14,
			// CoefficientePortanzaFlap 0.15.
			targetFlapsPositionIndex =3;
			StallSpeed = 52f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0.15f;
		}else 
		if(Value >= 32.5f){
			// A NaN value matches no band, so only Flaps is stored.
			targetFlapsPositionIndex =4;
			StallSpeed = 50f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0.2f;
		}

	}


}
