/*
 * Animates an Aircraft-derived model with two extra pairs of surfaces driven by AsseV. After the
 * base FixedUpdate, each step moves the flap animation toward the index SetFlaps selected, one
 * transition at a time, with start, loop and end sounds. SetFlaps takes the aerodynamic
 * coefficient for each step from a per-step array. SetAirbrake eases spoilers toward a 60-degree
 * range, and SetTail sets control-surface angles but skips the AsseV surfaces when AsseV is
 * unchanged. RenderInversor slides one inversor per engine, and the landing-gear methods toggle
 * and reposition wheels from damageManager state.
 */
using UnityEngine;

public class Aircraft_R50 : Aircraft {
	
	//funzioni 3d
	public GameObject goRudderV2;
	/// <summary>
	/// Second pair turned with goRudderV and goRudderVb on X by SetTail, only when AsseV changes.
	/// </summary>
	public GameObject goRudderV2b;
	
	/// <summary>
	/// 99999 is the "never set" marker that makes SetAirbrake apply its first target directly
	/// instead of easing from it.
	/// </summary>
	private float lastAirBrakeAngle = 99999f;
	
	/// <summary>
	/// One value per flap step 0–4, read by SetFlaps with the step as index. Being public, it can
	/// be edited in the Inspector, but it must keep at least five entries.
	/// </summary>
	public float[] CoefficienteAerodinamicitaPerFlaps = new float[]{12.5f,13.0f,13.5f,14.0f,14.5f};
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		
		// First step only: the logged index's clip "flaps"+index (e.g. "flaps0") is started from 0
		// at speed 3 to place the flaps. No flap sound is started here.
		if(currenFlapsPositionIndex == -1)
		{
			Debug.Log("Init Flaps to :"+targetFlapsPositionIndex);
			currenFlapsPositionIndex = targetFlapsPositionIndex;
			lastFlapsAnimationName = "flaps"+currenFlapsPositionIndex;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
			goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3;
			goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
		}
		
		if(targetFlapsPositionIndex != currenFlapsPositionIndex)
		{
			// Waits for the running flap clip to stop before starting another, so only one
			// transition is ever in progress. The current index moves to the target when the clip
			// starts.
			if(lastFlapsAnimationName==null || goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)==false)
			{
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();

				// Upward moves play "flaps"+from+to forward, e.g. 1→4 plays "flaps14". Downward
				// moves reuse that lower-first name and run it in reverse from normalizedTime 1.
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
		
		// Checked every step: once the flap clip has stopped with the loop still sounding, the
		// loop stops and the end sound plays.
		if(goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying && !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
		{
			goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			goAudioFlap_End.GetComponent<AudioSource>().Play();
		}
	}
	
	protected override void SetAirbrake()
	{
		// Full AirBrake gives -60 degrees. LerpAngle with t = deltaTime*2 closes 4% of the gap at
		// deltaTime 0.02, and a gap under 0.01 snaps to the target. After that, the equality test
		// skips all work.
		float targetAngle = -this.AirBrake*60;
		if(targetAngle != lastAirBrakeAngle)
		{
			float newAngle = Mathf.LerpAngle(lastAirBrakeAngle, targetAngle, Time.deltaTime*2);
			if(lastAirBrakeAngle == 99999f)
				newAngle = targetAngle;
			
			if(Mathf.Abs(newAngle - targetAngle) < 0.01f)
				newAngle = targetAngle;
			
			foreach(GameObject goSpoiler in goSpoilersx)
			{
				// Replaces only the X angle; Y and Z come from the spoiler's current local
				// rotation.
				goSpoiler.transform.localEulerAngles =  new Vector3(newAngle, goSpoiler.transform.localEulerAngles.y, goSpoiler.transform.localEulerAngles.z);
			}
			
			lastAirBrakeAngle = newAngle;
		}
	}
	
	/// <summary>
	/// Last AsseV written to the vertical-axis surfaces. Its start value of -999999 makes the first
	/// SetTail call always write them.
	/// </summary>
	float lastAssetV = -999999;
	
	protected override void SetTail()
	{
		// Opposite signs, negated again when written: AsseH 0.5 puts +15 on the left X and -15 on
		// the right.
		aileronLeftAngle = -this.AsseH*30;
		aileronRightAngle = this.AsseH*30;
		
		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
		
		float newRotation = -this.RudderValue*15;
		goRudder.transform.localEulerAngles =  new Vector3(goRudder.transform.localEulerAngles.x, newRotation, goRudder.transform.localEulerAngles.z);
		
		// The early return skips only the four AsseV surfaces. Ailerons and rudder above are
		// written on every call.
		if(AsseV == lastAssetV)
			return;
		
		goRudderV.transform.localEulerAngles = new Vector3(this.AsseV*20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
		goRudderVb.transform.localEulerAngles = new Vector3(this.AsseV*20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
		
		goRudderV2.transform.localEulerAngles = new Vector3(this.AsseV*20, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
		goRudderV2b.transform.localEulerAngles = new Vector3(this.AsseV*20, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);
		
		lastAssetV = AsseV;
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
		
		// A front, left or right wheel object stays enabled unless the gear is damaged and
		// gearInvolved names it. The back one is always enabled.
		wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
		wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
		wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
		wheelBackScript.SetActive(true);
		
		// On damage, Right or Left shifts the back wheel 0.245 along local X, and Front raises the
		// front wheel 1.245 and moves it 1.145 forward. Wheels not named keep their position until
		// the undamaged branch resets both.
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
		float targetInv;
		
		// One inversor per engine index, so inversorLerpingState and InversorsPositive need at
		// least engines.Length entries.
		for(int enginesIndex=0; enginesIndex < goEngineManager.engines.Length; enginesIndex++)
		{
			targetInv = this.inversori;
			
			// Only a Started engine follows inversori; any other state eases its inversor back to
			// 0.
			if(goEngineManager.engines[enginesIndex].CurrentEngineState != Engine.EngineState.Started)
				targetInv = 0;
			
			if(targetInv != inversorLerpingState[enginesIndex])
			{
				
				// Moves a deltaTime fraction toward the target each call and snaps under 0.01. The
				// position is then set to 0.4 times the state on local Z, with X and Y set to 0.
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
		
		// Half-open bands: under 5 is step 0, [5,12.5) is 1, [12.5,20) is 2, [20,32.5) is 3, and
		// 32.5 up is 4. For example, 22 gives step 3, stall speed 52, coefficient array[3] (14.0
		// by default) and lift 0.15. Steps 0 and 1 both add no lift. NaN matches no band, so only
		// Flaps is set.
		if(Value < 5)
		{	
			targetFlapsPositionIndex = 0;
			this.StallSpeed = 58;
			this.CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];//12.5f
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if(Value >= 5 && Value < 12.5f)
		{
			targetFlapsPositionIndex = 1;
			this.StallSpeed = 56;
			this.CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0.0f;
		}
		else if(Value >= 12.5f && Value < 20f)
		{
			targetFlapsPositionIndex = 2;
			this.StallSpeed = 54;
			this.CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0.1f;
		}
		else if(Value >= 20f && Value < 32.5f)
		{
			targetFlapsPositionIndex = 3;
			this.StallSpeed = 52;
			this.CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0.15f;
		}
		else if(Value >= 32.5f)
		{
			targetFlapsPositionIndex = 4;
			this.StallSpeed = 50;
			this.CoefficienteAerodinamica = CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
			this.CoefficientePortanzaFlap = 0.2f;
		}
	}
}
