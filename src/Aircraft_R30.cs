/*
 * Drives the visible parts of one aircraft model from flight values held by the base Aircraft
 * class: flaps, spoilers, control surfaces, landing gear and thrust reverser parts. It also maps a
 * flap setting to one of five detent indexes, each with its own stall speed and coefficients.
 * SetFlaps only stores the target index. FixedUpdate later plays the matching flap clip and sounds
 * on goModel and records that index as current. Several methods keep the last value they applied
 * in fields with out-of-range start values, so the first call always writes and later calls skip
 * unchanged work.
 */
using UnityEngine;

public class Aircraft_R30 : Aircraft {
	public GameObject goRudderV2;
	public GameObject goRudderV2b;
	/// <summary>
	/// Last spoiler angle written. The start value 99999 marks that nothing has been written yet,
	/// so the first SetAirbrake call jumps straight to the target.
	/// </summary>
	private float lastAirBrakeAngle = 99999f;
	/// <summary>
	/// Last AsseV applied to the elevator objects. It starts far outside normal input so the first
	/// SetTail call writes them.
	/// </summary>
	private float lastAssetV = -999999f;
	/// <summary>
	/// Aerodynamic coefficient for each flap index 0 to 4. SetFlaps reads it by index, so it needs
	/// at least five entries.
	/// </summary>
	public float[] CoefficienteAerodinamicitaPerFlaps = new float[]{12.5f, 13f, 13.5f, 14f, 14.5f};

	
	/// <summary>
	/// Runs the base tick first, then steps the flap animation. It sets the pose once if none is
	/// set, starts at most one transition per finished clip, and switches the loop sound to the end
	/// sound when the clip stops.
	/// </summary>
	protected override void FixedUpdate(){
		base.FixedUpdate();
		
		//aggiornamento del corretto flap se non definito
		if(currenFlapsPositionIndex == -1) {
			Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
			// An index of -1 means no flap pose has been set yet. The static clip for the target
			// (for example "flaps2") is blended in from its start at triple speed, and the target
			// is taken as current, so no transition sound plays.
			currenFlapsPositionIndex = targetFlapsPositionIndex;
			lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
			goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);

		}

		//Flaps
		if(targetFlapsPositionIndex!=currenFlapsPositionIndex) {
			// A new transition starts only after the previous clip has stopped. A target changed
			// mid-move waits, and the target read at that point is used, which can span several
			// detents.
			if(lastFlapsAnimationName==null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)) {
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();

				if(targetFlapsPositionIndex>currenFlapsPositionIndex) {
					// Moving up plays the clip named by both indexes, low to high. Current 1 to
					// target 3 plays "flaps13" forward from time 0.
					lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}else if(targetFlapsPositionIndex<currenFlapsPositionIndex) {
					// Moving down plays the same low-to-high clip backwards from its end. Going
					// from 3 to 1 also uses "flaps13", at speed -1, so each pair of indexes needs
					// only one clip.
					lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				}
				// The index counts as current as soon as the clip starts, not when it ends. The
				// IsPlaying check above is what keeps transitions from overlapping.
				currenFlapsPositionIndex = targetFlapsPositionIndex;

			}
		}

				//stop dell'audio corretta
				if(goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)) {
					// Once the clip has stopped while the loop sound is still playing, the loop is
					// cut and the end sound plays. Because the loop then stops playing, this fires
					// once per transition.
					goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
					goAudioFlap_End.GetComponent<AudioSource>().Play();
				}
		
				


	}

	protected override void SetAirbrake() {
		// Full AirBrake opens the spoilers to 60 degrees as a negative X rotation. For example,
		// AirBrake 0.5 gives -30.
		float targetAngle = -AirBrake * 60;
		if(targetAngle!=lastAirBrakeAngle) {
			// Each call covers a Time.deltaTime * 2 share of the remaining angle, so the motion
			// eases out. LerpAngle wraps, taking the shorter way round 360 degrees.
			float nextAngle = Mathf.LerpAngle(lastAirBrakeAngle, targetAngle, Time.deltaTime * 2);
			if(lastAirBrakeAngle==99999) nextAngle = targetAngle;
			// Snapping within 0.01 degrees makes lastAirBrakeAngle equal the target exactly, so
			// the inequality check above stops further writes.
			if(Mathf.Abs(nextAngle - targetAngle)<0.01f) nextAngle = targetAngle;
			
			foreach(GameObject goSpoileri in goSpoilersx) {
				// Only the X Euler angle is replaced. Y and Z keep the values read back from each
				// transform.
				goSpoileri.transform.localEulerAngles = new Vector3(nextAngle, goSpoileri.transform.localEulerAngles.y, goSpoileri.transform.localEulerAngles.z);
			}
			
			
			lastAirBrakeAngle = nextAngle;
		}
	}
	
	protected override void SetTail() {
		// The ailerons deflect in opposite directions, up to 30 degrees, and the sign flips again
		// when applied. AsseH 0.5 stores -15 and 15 and writes X rotations of 15 and -15.
		aileronLeftAngle = -AsseH * 30;
		aileronRightAngle = AsseH * 30;
		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
		// The rudder turns about local Y, up to 15 degrees, with the opposite sign to RudderValue.
		float rudderAngle = -RudderValue*15;
		goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudderAngle, goRudder.transform.localEulerAngles.z);

		// The four AsseV objects are rewritten only when AsseV changes. The ailerons and rudder
		// above are written on every call.
		if(AsseV==lastAssetV) return;
		// Each of the four gets AsseV * 20 as its X rotation. For example, AsseV -0.5 gives -10
		// degrees.
		goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
		goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
		goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
		goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);
		lastAssetV = AsseV;
	}
	
	public override void HideLandingGears() {
		// Turns off all four wheel objects and every mesh in goLandingMeshesOn, whatever the
		// damage state.
		LandingGearVisible = false;
		wheelFrontScript.SetActive(false);
		wheelLeftScript.SetActive(false);
		wheelRightScript.SetActive(false);
		wheelBackScript.SetActive(false);
		foreach(GameObject goMesh in goLandingMeshesOn) goMesh.SetActive(false);
	}
	
	public override void ShowLandingGears() {
		LandingGearVisible = true;
		// A wheel stays off only while gear damage is active and it is the involved wheel. The
		// back wheel is always shown.
		wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Front);
		wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Left);
		wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved!=DamagesManager.GearInvolved.Right);
		wheelBackScript.SetActive(true);
	
		// With damage, the back wheel shifts 0.245 along local X toward the involved side. A Front
		// case moves the front wheel 1.245 up and 1.145 forward. Wheels that are not moved keep
		// their current local position.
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
			// Without damage, both wheels return to their stored base positions.
			wheelBack.transform.localPosition = wheelBackPosition;
			wheelFront.transform.localPosition = wheelFrontPosition;
		}
				



		foreach(GameObject goMesh in goLandingMeshesOn) goMesh.SetActive(true);
	}

	protected override void RenderInversor () {
		//animazione rotismi inversori
		for(int i=0; i<goEngineManager.engines.Length; i++) {
			// The reverser target is inversori, but any engine not in the Started state gets 0, so
			// its reverser part eases back to rest.
			float invVal = inversori;
			if(goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started) {
				invVal = 0;
			}
			if(invVal != inversorLerpingState[i]){
				// Eases a Time.deltaTime share toward the target and snaps within 0.01 so updates
				// end. Both arrays are indexed per engine, so each needs at least engines.Length
				// entries.
				inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], invVal, Time.deltaTime);
				if(Mathf.Abs(invVal - inversorLerpingState[i]) < 0.01) inversorLerpingState[i] = invVal;
				
				// The part is placed, not moved by an offset, at 0.4 times the state along local
				// forward. A state of 0.5 gives 0.2 units.
				InversorsPositive[i].localPosition = Vector3.forward * 0.4f * inversorLerpingState[i];
			}
		}
	}

	public override void SetFlaps(float Value){
		// The setting falls into five bands with edges at 5, 12.5, 20 and 32.5. Each band sets an
		// index, a stall speed that drops by 2 per step from 58 to 50, and the coefficient for
		// that index.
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
			// Index 1 keeps CoefficientePortanzaFlap at 0, the same as index 0. Extra lift starts
			// at index 2.
			CoefficientePortanzaFlap = 0.0f;
		}else 
		if(Value >= 12.5f && Value < 20f){
			// Value 15 lands here: index 2, StallSpeed 54, coefficient 13.5,
			// CoefficientePortanzaFlap 0.1.
			targetFlapsPositionIndex =2;
			StallSpeed = 54f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0.1f;
		}else 
		if(Value >= 20f && Value < 32.5f){
			targetFlapsPositionIndex =3;
			StallSpeed = 52f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0.15f;
		}else 
		if(Value >= 32.5f){
			// A NaN value matches no band, so only Flaps changes and the previous index and
			// coefficients remain.
			targetFlapsPositionIndex =4;
			StallSpeed = 50f;
			CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			CoefficientePortanzaFlap = 0.2f;
		}
			

	}
	

}
