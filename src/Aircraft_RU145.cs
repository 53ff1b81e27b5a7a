/*
 * Animates the flaps, spoilers, control surfaces, landing gear and thrust reversers of one
 * aircraft type on top of the Aircraft base class. SetFlaps turns a flap value into a target
 * detent from 0 to 3 and an aerodynamic coefficient. FixedUpdate then moves
 * currenFlapsPositionIndex to that target by playing a "flapsXY" clip on the exterior model, and
 * on the cockpit model when one is set, with start, loop and end sounds. alignCockpitAnimation
 * brings a newly supplied cockpit model into line with the exterior's flap state. A
 * currenFlapsPositionIndex of -1 means the flaps have not been initialised yet.
 */
using UnityEngine;

public class Aircraft_RU145 : Aircraft
{

	#region VARIABILI


	/// <summary>
	/// Cockpit model handed in by alignCockpitAnimation; it can be null, and InitializeFlap and
	/// FixedUpdate check for that before touching it.
	/// </summary>
	GameObject goModelCockpit;



	#endregion

	#region METODI

	//**************************************************************
	public Aircraft_RU145() : base()
	{
	}

	/// <summary>
	/// 99999 marks "no angle applied yet", so the first SetAirbrake call snaps straight to the
	/// target instead of easing from this value.
	/// </summary>
	float lastAirBrakeAngle = 99999;
	//**************************************************************

	protected override void Awake()
	{
		Debug.Log("AIRCRAFT AWAKE!");
		base.Awake();

	}

	public override void alignCockpitAnimation(GameObject animatedModel)
	{
		Debug.Log("alignCockpitAnimation");
		goModelCockpit = animatedModel;
		// Before initialisation, the cockpit is posed at the start of the static "flapsN" clip for
		// the target detent, sampled at 0.001 seconds.
		if (currenFlapsPositionIndex == -1)
		{
			lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex;
			if (goModelCockpit != null)
			{
				goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].clip.SampleAnimation(goModelCockpit, 0.001f);
			}
		}
		else
		{
			// During a transition the cockpit copies normalizedTime and speed from the exterior
			// model's running clip, so both models continue in step, including when the clip runs
			// in reverse.
			if (flapsIsMoving)
			{
				Debug.Log("Blending flaps" + currenFlapsPositionIndex);
				goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime;
				goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].speed = goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed;
				goModelCockpit.GetComponent<Animation>().Blend(lastFlapsAnimationName);
			}
			else
			{
				Debug.Log("flaps" + currenFlapsPositionIndex);
				goModelCockpit.GetComponent<Animation>()["flaps" + currenFlapsPositionIndex].clip.SampleAnimation(goModelCockpit, 0.001f);
			}
		}
	}

	/// <summary>
	/// Snaps both models to the target detent with no transition clip and no sound.
	/// </summary>
	private void InitializeFlap()
	{
		currenFlapsPositionIndex = targetFlapsPositionIndex;
		lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex;
		goModel.GetComponent<Animation>()[lastFlapsAnimationName].clip.SampleAnimation(goModel, 0.001f);
		if (goModelCockpit != null)
		{
			goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].clip.SampleAnimation(goModelCockpit, 0.001f);
		}
		Debug.Log("Init Flaps to :" + lastFlapsAnimationName, goModelCockpit);
		flapsIsMoving = false;
	}

	protected override void FixedUpdate()
	{
		
		base.FixedUpdate();
		// Caps the target at 3, the highest detent SetFlaps produces.
		if (targetFlapsPositionIndex > 3) targetFlapsPositionIndex = 3;
		if (currenFlapsPositionIndex == -1)
		{
			InitializeFlap();
		}

		if (targetFlapsPositionIndex != currenFlapsPositionIndex)
		{
			// A new transition starts only when no transition clip is playing. A target change
			// made mid-move waits until the current clip ends and is picked up by a later
			// FixedUpdate.
			if (lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
			{
				flapsIsMoving = true;
				goAudioFlap_Start.GetComponent<AudioSource>().Play();
				goAudioFlap_Loop.GetComponent<AudioSource>().Play();

				// Clip names always list the lower detent first. Moving from 1 to 3 plays
				// "flaps13" forward from time 0 at speed 1. Moving from 3 to 1 plays the same
				// "flaps13" from normalizedTime 1 at speed -1. The move goes directly between the
				// two detents without passing through the ones in between.
				if (targetFlapsPositionIndex > currenFlapsPositionIndex)
				{
					lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex + targetFlapsPositionIndex;
					
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
					goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
					goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
					if (goModelCockpit != null)
					{
						goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
						goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1;
						goModelCockpit.GetComponent<Animation>().Blend(lastFlapsAnimationName);
					}
					Debug.Log("Move Flaps to :" + lastFlapsAnimationName, goModelCockpit);
				}
				else
					if (targetFlapsPositionIndex < currenFlapsPositionIndex)
					{
						lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex + currenFlapsPositionIndex;

						goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
						goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
						goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
						if (goModelCockpit != null)
						{
							goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
							goModelCockpit.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1;
							goModelCockpit.GetComponent<Animation>().Blend(lastFlapsAnimationName);
						}
						Debug.Log("Move Flaps Reverse to :" + lastFlapsAnimationName, goModelCockpit);

					}

				// The current index changes as soon as the clip starts; flapsIsMoving covers the
				// time until the clip ends.
				currenFlapsPositionIndex = targetFlapsPositionIndex;
			}
		}

		// Only the exterior model's clip is checked. When it has stopped while the loop sound
		// still plays, the loop is swapped for the end sound and the move is marked finished.
		if (goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying &&
			!goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName))
		{
			goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
			goAudioFlap_End.GetComponent<AudioSource>().Play();
			flapsIsMoving = false;
		}
	}

	protected override void SetAirbrake()
	{
		// The target angle is -AirBrake times 40 degrees, so an AirBrake of 1 gives -40.
		float airBreakAngle = -AirBrake * 40;

		if (airBreakAngle != lastAirBrakeAngle)
		{

			// Each call moves a fraction Time.deltaTime*2 of the way. For example, from 0 toward
			// -40 with a deltaTime of 0.02 the first step reaches -1.6. The snap below 0.01
			// degrees makes the angle equal the target exactly, so the check above stops further
			// updates.
			float lerpingAngle = Mathf.LerpAngle(lastAirBrakeAngle, airBreakAngle, Time.deltaTime * 2);

			if (lastAirBrakeAngle == 99999)
				lerpingAngle = airBreakAngle;

			if (Mathf.Abs(lerpingAngle - airBreakAngle) < 0.01f)
			{
				lerpingAngle = airBreakAngle;
			}
			foreach (GameObject go in goSpoilersy)
			{
				
				go.transform.localEulerAngles = new Vector3(go.transform.localEulerAngles.x, lerpingAngle, go.transform.localEulerAngles.z);
			}

			// Mirrored spoilers get the negated angle about the same local Y axis.
			foreach (GameObject go in goSpoilersym)
			{
				go.transform.localEulerAngles = new Vector3(go.transform.localEulerAngles.x, -lerpingAngle, go.transform.localEulerAngles.z);
			}
			lastAirBrakeAngle = lerpingAngle;
		}
		
	}

	//**************************************************************
	protected override void SetTail()
	{
		if (AileronRudder)
		{
			// The two inputs are mixed at 15 degrees each. With AsseH=1 and AsseV=0 the left value
			// is -15 and the right is 15 (opposite deflection). With AsseV=1 and AsseH=0 both are
			// -15. When AileronRudder is off, the angles keep their existing values.
			aileronLeftAngle = -AsseH * 15f - AsseV * 15f;
			aileronRightAngle = -AsseV * 15f + AsseH * 15f;
		}
		goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
		goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

		
		// Rudder deflection is 15 degrees per unit of RudderValue, about the local Y axis.
		float rudderAngle = -RudderValue * 15f;
		goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, rudderAngle, goRudder.transform.localEulerAngles.z);
				
		// goRudderV and goRudderVb reuse the left and right aileron angles about their X axes.
		goRudderV.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
		goRudderVb.transform.localEulerAngles = new Vector3(-aileronRightAngle, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
	}

	//**************************************************************
	public override void HideLandingGears()
	{
		// Clears LandingGearVisible and hides all four wheel objects and the gear meshes.
		LandingGearVisible = false;
		wheelFrontScript.SetActive(false);
		wheelLeftScript.SetActive(false);
		wheelRightScript.SetActive(false);
		wheelBackScript.SetActive(false);
		foreach (GameObject go in goLandingMeshesOn)
		{
			go.SetActive(false);
		}
	}

	public override void ShowLandingGears()
	{
		LandingGearVisible = true;
		// Each front or main wheel object stays hidden when the current gear damage involves that
		// wheel; the back wheel is always shown.
		wheelFrontScript.SetActive((damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Front) ? false : true);
		wheelLeftScript.SetActive((damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Left) ? false : true);
		wheelRightScript.SetActive((damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Right) ? false : true);
		wheelBackScript.SetActive(true);

		// With gear damage, the back wheel shifts 0.245 units sideways toward the damaged side, or
		// the front wheel is raised 1.245 and moved 1.145 forward. Without damage, both stored
		// positions are restored.
		if (damageManager.gear.isCurrentyDamaged)
		{
			if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
			{
				wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
			}
			else
			if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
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

		foreach (GameObject go in goLandingMeshesOn)
		{
			go.SetActive(true);
		}
	}


	//**************************************************************
	public override void SetFlaps(float Value)
	{
		// Mapping: below 5 gives detent 0 and coefficient 32, 10 up to 25 gives 1 and 26, 25 up to
		// 40 gives 2 and 22, and 40 or more gives 3 and 19. For example, 30 gives detent 2 and 22.
		// A value from 5 up to but not including 10 matches no branch, so the previous target and
		// coefficient stay.
		Flaps = Value;
		if (Value < 5f)
		{
			targetFlapsPositionIndex = 0;
			CoefficienteAerodinamica = 32f;
		}
		else
			if (Value >= 10f && Value < 25f)
			{
				targetFlapsPositionIndex = 1;
				CoefficienteAerodinamica = 26f;
			}
			else
				if (Value >= 25f && Value < 40f)
				{
					targetFlapsPositionIndex = 2;
					CoefficienteAerodinamica = 22f;
				}
				else
					if (Value >= 40f)
					{
						targetFlapsPositionIndex = 3;
						CoefficienteAerodinamica = 19f;
					}
	}

	protected override void UpdateDecollo()
	{

		// Every call sets the state straight to INVOLO.
		Stato = eAereoState.INVOLO;
	}

	protected override void RenderInversor()
	{
		for (int i = 0; i < 4; i++)
		{
			// Each of the four engines targets the shared reverser amount, or 0 when that engine
			// is not Started.
			float thisInversori = inversori;
			if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
			{
				thisInversori = 0;
			}

			// In APPROACH this overrides the engine check: engines 1 and 2 take 70% of the amount
			// whatever their state, and the others take 0.
			if (Stato == eAereoState.APPROACH)
			{
				if (i == 1 || i == 2)
				{
					thisInversori = inversori * 0.7f;
				}
				else
				{
					thisInversori = 0;
				}
			}

			if (thisInversori != inversorLerpingState[i])
			{
				// Eases toward the target by a Time.deltaTime fraction per call and snaps once
				// within 0.01. The two halves then rotate by plus and minus 40 degrees times the
				// state about X, so a state of 0.5 gives plus and minus 20.
				inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], thisInversori, Time.deltaTime);
				if (Mathf.Abs(thisInversori - inversorLerpingState[i]) < 0.01f)
				{
					inversorLerpingState[i] = thisInversori;
				}
				InversorsNegative[i].localEulerAngles = -Vector3.right * 40 * inversorLerpingState[i];
				InversorsPositive[i].localEulerAngles = Vector3.right * 40 * inversorLerpingState[i];
			}
		}
		
	}

	public override bool canUseInversor()
	{
		// The && binds first, so this is the base rule, or being in APPROACH with Velocita above
		// 332.
		return base.canUseInversor() || Stato == eAereoState.APPROACH && Velocita > 332f;
	}

	#endregion
}
