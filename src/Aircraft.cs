/*
 * Simulates one player aircraft on a Unity rigidbody and records and replays its state. Each
 * physics step, FixedUpdate reads the keyboard axes or the input manager's tilt values into
 * AsseH/AsseV. It lets the HDG, ALT/VS and SPD autopilot modes overwrite them, then scales them
 * for damage. It then updates engine power, fuel, gust offsets, turbine audio and a raycast
 * altitude, and calls the flight, takeoff, touchdown, ditching, ground or sea update that matches
 * Stato. Wheel contacts arrive through Atterraggio, which moves Stato from flight to touchdown and
 * ground states; UpdateTerra hands back to flight through UpdateDecollo when no wheel has touched
 * for a while. Velocity and Accel are derived from the change in transform position at the end of
 * FixedUpdate, so teleports should go through SetPosition.
 */
using UnityEngine;
using System;
using System.Linq;
using Math=System.Math;

public class Aircraft : AircraftBase
{
	protected Vector3 IphoneAcc;
	/// <summary>
	/// Holds the latest PitchYaw vector from the active input manager. Its x (pitch) and z (roll)
	/// are treated as degrees and divided by 90 to give normalized inputs.
	/// </summary>
	protected Vector3 IphoneAccFiltered;
	protected Vector3 TempRot;
	/// <summary>
	/// Current smoothing rate of both filters. It drifts toward a target each call. SmoothIn,
	/// UpdateDecollo and stall recovery set it to 0.001 so the filtered rotation starts almost
	/// frozen at the present attitude; it is held at 0.02 while stalled.
	/// </summary>
	protected float LowPassFilterFactor=0.1f;
	/// <summary>
	/// Set from airspeed in UpdateVolo and UpdateTerra. Besides steering the filters, it scales
	/// control sensitivity and how quickly the flight velocity is turned toward the nose.
	/// </summary>
	public float LowPassFilterFactorTarget=0.1f;
	protected Vector3 lowPassValue = Vector3.zero;
	protected Quaternion lowPassValueq = Quaternion.identity;
	/// <summary>
	/// Countdown, reloaded to 5 seconds, after which the accumulated gust offsets deltaXX/deltaYY
	/// go back to zero.
	/// </summary>
	protected float resetTime;
	/// <summary>
	/// Remaining time of the current gust. When it runs out, a new duration in [0, rafficaDuration]
	/// and new deltaX/deltaY values are drawn.
	/// </summary>
	protected float raffica;
	public float rafficaDuration=0.5f;
	public float rafficaStrength=0.03f;
	/// <summary>
	/// Per-gust random offsets within ±rafficaStrength. They are added to the keyboard axes and to
	/// the autopilot outputs.
	/// </summary>
	public float deltaX;
	public float deltaY;
	/// <summary>
	/// Running sums of deltaX/deltaY over each 5-second window. For example, a constant deltaX of
	/// 0.03 over 50 steps gives deltaXX = 1.5. They feed the tilt input path and the ground
	/// suspension jitter.
	/// </summary>
	public float deltaXX;
	public float deltaYY;
	/// <summary>
	/// deltaXX/deltaYY scaled by the length of the wing axis projected on the current wind. They
	/// are zeroed whenever the aircraft is not in flight.
	/// </summary>
	public float effettoRafficaX;
	public float effettoRafficaY;
	
	/// <summary>
	/// wind is the configured wind. windTo is wind, or wind/10 at an Altitude of 10 or less.
	/// windCurrent eases toward windTo and is added straight to the position in flight.
	/// </summary>
	public Vector3 wind=Vector3.zero;
	public Vector3 windTo=Vector3.zero;
	public Vector3 windCurrent=Vector3.zero;
	
	/// <summary>
	/// Engine result fetched every playing step. It is cut by 20% under icing without anti-ice and
	/// is read by flight, ground, audio, burner and replay-recording code.
	/// </summary>
	public EnginesManager.EnginePowerResult powerResult;
	
	public float baseTurbinePitch=0.8f;
	/// <summary>
	/// Base turbine pitch per camera view, indexed by Master.CameraView. With three entries,
	/// CameraView must lie in 0..2.
	/// </summary>
	public float[] baseTurbinePitchForView = new float[]{0.85f,0.25f,0.1f};
	
	/// <summary>
	/// Wobble added to the roll and pitch inputs while the stability system is off or damaged. The
	/// targets random-walk within ±0.3 and the current values ease toward them.
	/// </summary>
	protected float rumoreH = 0f;
	protected float rumoreV = 0f;
	protected float targetRumoreH = 0f;
	protected float targetRumoreV = 0f;

	/// <summary>
	/// The altitude ray starts this many units below the transform position.
	/// </summary>
	public float RayCastHeight=2.0f;
	protected RaycastHit hitInfo;
	/// <summary>
	/// SmoothDamp velocity state for Accel. It must persist between steps, or the smoothing
	/// restarts every frame.
	/// </summary>
	protected Vector3 accelChangeVel=Vector3.zero;
	/// <summary>
	/// Multiplier applied only to positive AsseH while the turn system is damaged.
	/// </summary>
	protected float turnDamageFactor = 0.15f;
	/// <summary>
	/// Smoothed downward push from the weather risk. Only positive values move the aircraft.
	/// </summary>
	private float currentWeatherEffect;
	public float MicroBurstForce = 500000f;
	/// <summary>
	/// localDeltaTime and lastTime measure real time between replay frames. Replay derives Velocity
	/// from them instead of Time.deltaTime.
	/// </summary>
	protected float localDeltaTime;
	private float lastTime;
	/// <summary>
	/// Spin direction, +1 or -1, drawn 50/50 each time a stall is entered. It sets the sign of the
	/// stall yaw torque.
	/// </summary>
	private int versoDelloStallo = 1;
	/// <summary>
	/// Restarts the quaternion filter at the current attitude with an almost-zero rate, so the next
	/// filtered rotation ramps in smoothly instead of jumping. The same three assignments are
	/// repeated in Start, UpdateDecollo and stall recovery.
	/// </summary>
	public void SmoothIn(){
		LowPassFilterFactor = 0.001f;
		lowPassValueq = Quaternion.Euler(transform.eulerAngles);
		TempRot.y = transform.eulerAngles.y;
	}
	protected override void Start()
	{
		// base.Start runs first so inherited references are set before the rigidbody and state are
		// used here.
		base.Start();
		if(!Master.InputKeyboard)
		{
			// The filter is seeded only for tilt input; the keyboard path never reads it.
			lowPassValueq = Quaternion.Euler(transform.eulerAngles);
			TempRot.y = transform.eulerAngles.y;
		}
		if( Stato == eAereoState.INVOLO )
		{
			// An aircraft that starts already flying gets a forward rigidbody velocity of Velocita
			// instead of starting from rest.
			RigidBody.velocity = transform.forward * Velocita;
		}
	}
	
	/// <summary>
	/// Surface class chosen from the collider name in Atterraggio. Only Asfalto permits a fuselage
	/// skid; any other class adds wheel damage and terrain effects, and Mare also starts the
	/// splash.
	/// </summary>
	private enum ContactType
	{
		Asfalto = 0,
		Terra = 1,
		Mare = 2
	}
	
	/// <summary>
	/// Exponential smoothing. The rate first eases toward the target, then the sample is blended in
	/// by rate*deltaTime*40; with rate 0.1 and deltaTime 0.02, each call moves 8% of the way to the
	/// sample.
	/// </summary>
	private Vector3 LowPassFilter(Vector3 newSample)
	{
		LowPassFilterFactor = Mathf.Lerp(LowPassFilterFactor,LowPassFilterFactorTarget,Time.deltaTime);
		
		lowPassValue = Vector3.Lerp(lowPassValue, newSample, LowPassFilterFactor*Time.deltaTime*40);
		return lowPassValue;
	}
	
	protected Quaternion LowPassFilterq(Quaternion newSample)
	{
		// The target rate here is four times LowPassFilterFactorTarget, clamped to 0.01..0.1.
		LowPassFilterFactor = Mathf.Lerp(LowPassFilterFactor,Mathf.Clamp(LowPassFilterFactorTarget*4,0.01f,0.1f),Time.deltaTime);
		float pitchOffset = Mathf.Min(10, (lowPassValueq.eulerAngles.x - newSample.eulerAngles.x) );
		float rotOffset = Mathf.Min(10, (lowPassValueq.eulerAngles.z - newSample.eulerAngles.z) );
		pitchOffset = Mathf.Max(-10,pitchOffset);
		rotOffset = Mathf.Max(-10,rotOffset);
		
		// The slerp step also scales with SpeedFactorH, so the filtered rotation catches up faster
		// at higher speed factors.
		lowPassValueq = Quaternion.Slerp(lowPassValueq, newSample, LowPassFilterFactor*SpeedFactorH*Time.deltaTime*20);
		return lowPassValueq;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// In the editor, draws the current wind vector, scaled 20 times, from the aircraft.
		Gizmos.DrawLine(transform.position,transform.position+windCurrent*20);
	}
	
	/// <summary>
	/// fisica di volo e movimento
	/// </summary>
	protected virtual void FixedUpdate()
	{
		// During the intro nothing runs, including the Velocity and lastPosition update at the end
		// of this method.
		if(Master.GameState == eGameState.INTRO){return;}
		
		// PITCH, YAW and Roll
		if(Master.GameState == eGameState.PLAYING && !ControlsDisabled)
		{
			
			
			// packedX/packedY hold the raw axis values with the keyboard. With tilt input they
			// hold the tilt angles times 90.
			float packedX =0;
			float packedY =0;
			

			if(Master.InputKeyboard)
			{
				// The raw axes are kept in inputHorizontal/inputVertical for other readers, while
				// AsseH/AsseV also carry the current gust offset.
				inputHorizontal = packedX =Input.GetAxis("Horizontal");
				inputVertical = packedY =Input.GetAxis("Vertical");
				
				AsseH =packedX+deltaX;
				AsseV =packedY+deltaY;
			}
			else
			{
                    IphoneAccFiltered 	= InputManager.ActiveInputManager.PitchYaw;
                    
                    // Pitch is scaled down as roll grows. For example, with a roll tilt of 45 and
                    // a pitch of 30, inputHorizontal is -0.5 and inputVertical is 30*(1-0.5)/90 ≈
                    // 0.167.
                    inputHorizontal	=   -IphoneAccFiltered.z/90f;
                    inputVertical	=   (IphoneAccFiltered.x*(1-Mathf.Abs(IphoneAccFiltered.z/90f)))/90f;
                            
                    packedY		=	IphoneAccFiltered.x*90;
                    packedX 	=	-IphoneAccFiltered.z*90;
                    
                    // TempRot.z works out to the roll tilt plus deltaXX. TempRot.x is the pitch
                    // tilt plus deltaYY, both reduced by the same roll factor; with the numbers
                    // above, packedX/8100 = 0.5, so AsseV ≈ 0.167 as well.
                    TempRot.z		=	-packedX/90f+deltaXX;			
                    TempRot.x		=	packedY/90f*(1-Mathf.Abs(packedX/(90*90)))+deltaYY*(1-Mathf.Abs(packedX/(90*90)));
                    
                    AsseH =-TempRot.z/90f;
                    AsseV =TempRot.x/90f;
   

			}
			
			// In flight the autopilot modes may overwrite the axes computed above, in this order:
			// HDG sets AsseH, ALT or else VS sets AsseV, and SPD adjusts the throttle.
			if( Stato == eAereoState.INVOLO )
			{
				
              	// Only the part of the wing axis that lies along the wind contributes to the gust
              	// effect.
              	Vector3 vab = Vector3.Project(transform.right,windCurrent);
				
				effettoRafficaX= deltaXX*vab.magnitude;
				effettoRafficaY= deltaYY*vab.magnitude;
				
				// HDG Autodrive
				if(AutoPilot.hdgOn)
				{
					
					float wOr = 0;
                    // HDG disengages itself once the pitch angle is more than 50 degrees from
                    // level in either direction.
                    if( Math.Abs( Mathf.DeltaAngle( wOr, transform.eulerAngles.x ) ) > 50 )
                    {
                        AutoPilot.hdgOn = false;
                    }
                    
					float currentHeading = StateManager.ActiveStateManager.AircraftEulerAngles.y;
					var deltaHdg = Mathf.DeltaAngle(currentHeading,AutoPilot.hdgTarget);
					
					var curEuler = transform.eulerAngles;
					var currentRotation = curEuler.z;
					// The target bank is proportional to the heading error and limited to 30
					// degrees. For example, a 15-degree error gives -15. Any bank error beyond 1
					// degree saturates AsseH at ±0.35, plus the gust offset.
					var targetRotation = -Mathf.Clamp(deltaHdg/30,-1,1)*30;
					
					AsseH = -Mathf.Clamp(Mathf.DeltaAngle(currentRotation,targetRotation),-1,1)*0.35f+deltaX;
				}
				
				// ALT Autodrive
				if(AutoPilot.altOn)
				{
					// ALT cannot work without altitude data, so a damaged sensor turns the mode
					// off through the input manager.
					if(damageManager.altitudeSensor.isCurrentyDamaged)
					{
						InputManager.ActiveInputManager.setAutoPilot_ALT_On(false);
					}else{
						float deltaAlt = AutoPilot.altTarget - StateManager.ActiveStateManager.Altitude;
						
						var curEuler = transform.eulerAngles;
						var currentPitch = curEuler.x;
						// The climb authority grows from 0 at 1.2×StallSpeed to 5 at 50 above
						// that, but descending always gets the full 5. For example, 250 below the
						// target with factor 5 gives a target pitch of -2.5, which is nose up in
						// Unity's Euler x.
						float   factor= 5*Mathf.Clamp01((StateManager.ActiveStateManager.Speed-StallSpeed*1.2f)/50f);
						if( deltaAlt<0) factor =5;
						var targetPitch = -Mathf.Clamp(deltaAlt/500,-1,1)*factor;
						
						// The pitch error is divided by 10 and clamped, so errors of 10 degrees or
						// more give the full ±0.35.
						AsseV = Mathf.Clamp( Mathf.DeltaAngle(currentPitch,targetPitch) / 10,-1,1)*0.35f+deltaY;
					}
				}else{
					// VS is only consulted while ALT is off, so ALT wins when both are on.
					if(AutoPilot.vsOn)
					{
						if(damageManager.altitudeSensor.isCurrentyDamaged)
						{
							InputManager.ActiveInputManager.setAutoPilot_VS_On(false);
						}else{
							// A vertical-speed error of 5 or more saturates AsseV at ±1.
							AsseV = -Mathf.Clamp( (AutoPilot.vsTarget - StateManager.ActiveStateManager.VerticalSpeed) * 0.2f,-1,1);
						}
					}
				}
				
				// SPD Autodrive
				if(AutoPilot.spdOn)
				{
					if(damageManager.speedSensor.isCurrentyDamaged)
					{
						InputManager.ActiveInputManager.setAutoPilot_SPD_On(false);
					}else{
						// The speed error uses the current speed plus 30×DeltaSpeed and is divided
						// by 20. The throttle therefore moves at most 0.05 per step; for example,
						// 10 below the target with zero DeltaSpeed adds 0.025. Potenza stays
						// within 0..1.
						float thrust = Mathf.Clamp(( AutoPilot.spdTarget - (StateManager.ActiveStateManager.Speed + StateManager.ActiveStateManager.DeltaSpeed*30f))/20,-1,1)*0.05f;
						InputManager.ActiveInputManager.Potenza = Mathf.Clamp(InputManager.ActiveInputManager.Potenza+thrust,0,1);						
					}
				}
				
			
			}else{
				//free movement
				effettoRafficaX=0;
				effettoRafficaY=0;
				
				InputManager.ActiveInputManager.setAutoPilot_ALT_On(false);
				InputManager.ActiveInputManager.setAutoPilot_HDG_On(false);
				InputManager.ActiveInputManager.setAutoPilot_SPD_On(false);
				InputManager.ActiveInputManager.setAutoPilot_VS_On(false);
			}
			
            if (damageManager.turn.isCurrentyDamaged)
            {
                // Only positive AsseH is weakened, so turn damage affects one roll direction.
                if (AsseH > 0f)
                {
                    this.AsseH *= this.turnDamageFactor;
                }
            }
            // This flag is assigned later in this step from the running engine count, so the value
            // read here comes from the previous step.
            if (this.damageManager.control.isCurrentyDamaged)
            {
                this.AsseH *= 0.1f;
                this.AsseV *= 0.1f;
            }
			
			// SetTail runs after AsseH/AsseV are final for this step.
			SetTail();
			
		}
		
		if( Master.Replay)
		{
			// During replay, the altitude is also refreshed on the AltitudeUpdateInterval timer,
			// using the same raycast as live play.
			if(  altitudeTimeLeft<=0 )
    		{
                altitudeTimeLeft = AltitudeUpdateInterval;
                
                Altitude = transform.position.y;
            	Ray ray = new Ray(transform.position+Vector3.down*RayCastHeight, Vector3.down);
				// The ray hits layers 15 and 4 only; a hit on layer 4 marks the aircraft as over
				// the sea.
				int layerMask =(1<<15)|(1<<4);
            	if(Physics.Raycast(ray,out hitInfo,15000,layerMask))
            	{              
                	isOverSea = (hitInfo.collider.gameObject.layer==4);   
                
                
                	// fix per i cost
                	Altitude = transform.position.y-Mathf.Max(0f,hitInfo.point.y);
            	}
    		}else{
    			altitudeTimeLeft-=Time.deltaTime;
    		}
    
		}
		

		
		if( Master.GameState != eGameState.PLAYING )
		{
			// When not playing, an exploded aircraft only drives its splash. Any other state
			// zeroes a non-kinematic velocity and adds an upward 9.81 acceleration, which counters
			// a gravity of that size so the body hangs in place.
			switch (Stato)
			{		
			case eAereoState.ESPLOSO:
				// fisica di collisione
				
				if( !goSplash.GetComponent<ParticleEmitter>().emit )
				{
					// The splash starts when the wreck moves faster than 2 at or below y = 0.
					// After that it follows the aircraft on the water plane until it slows below 2
					// or rises above the water.
					if( Velocity.magnitude>2 )
					{
						if( transform.position.y <= 0 )
						{
							goSplash.transform.position = new Vector3(transform.position.x,0,transform.position.z);
							goSplash.GetComponent<ParticleEmitter>().emit = true;
						}
					}
				}else{
					goSplash.transform.position = new Vector3(transform.position.x,0,transform.position.z);
					// lo spento simula la fine dellevento traking
					if( Velocity.magnitude<2 || transform.position.y > 0 )
					{
						goSplash.GetComponent<ParticleEmitter>().emit = false;
					}
				}
				break;
			default:
				if( !RigidBody.isKinematic )
				{
					RigidBody.velocity = Vector3.zero;
				}
				RigidBody.AddForce(0,9.81f,0,ForceMode.Acceleration);
				break;
			}
		}
		else
		{
		
		if( inversori > 0  && !canUseInversor() )
		{
			// Reversers that can no longer be used fade out instead of cutting off at once.
			inversori = Mathf.Lerp(inversori,0,Time.deltaTime);
		}
		
		if(damageManager.rudder.isCurrentyDamaged)
		{
			// The rudder break effect plays once, after the level has run 5 seconds; the rendered
			// flag prevents it from repeating.
			if( !damageManager.rudder.rendered && Level.ActiveLevel.LevelTime>5)
			{
				Debug.Log("Esplosione Rudder!");

				if( goRudder.GetComponent<ParticleSystem>() )
				{
					goRudder.GetComponent<ParticleSystem>().Play();
				}
				if( goRudder.GetComponent<AudioSource>() )
				{
					goRudder.GetComponent<AudioSource>().Play();
				}
				goRudder.transform.localEulerAngles = (Vector3.right*damageManager.rudder.damageAmount*5)+(Vector3.forward*damageManager.rudder.damageAmount*10);
				damageManager.rudder.rendered = true;
			}
			
			if( damageManager.rudder.rendered )
			{
				// A broken rudder deflects by drifting toward damageAmount times a random factor
				// between 1 and 1+2×Velocita/MaxLandingSpeed. The value is written to both the
				// input manager and this aircraft so that input and physics agree.
				float f = Mathf.Lerp(RudderValue,damageManager.rudder.damageAmount*UnityEngine.Random.Range(1,1+((Velocita/MaxLandingSpeed)*2)),Time.deltaTime*2);
				InputManager.ActiveInputManager.RudderValue = f;
				this.RudderValue = f;
			}
		}
		
		
		SetAirbrake();
		RenderInversor();
		#region gear up/down
		// GEAR 
		if( LandingGearState == eGearState.TODOWN || LandingGearState == eGearState.TOUP )
		{
			// The gear moves on a timer. Once timeGearLeft drops below zero, the method matching
			// the pending direction is called.
			timeGearLeft-=Time.deltaTime;
			if( timeGearLeft<0 )
			{
				if(LandingGearState == eGearState.TODOWN)
				{
					GearDown();
				}
				if(LandingGearState == eGearState.TOUP)
				{
					GearUp();
				}
			}
		}
		#endregion
		
		// calcolo la potenza erogata
		powerResult = goEngineManager.getPowerFactor();
        // Icing without anti-ice costs 20% of the total and of each side's power.
        if(this.damageManager.IceCondition && !this.AntiIceOn)
        {
		    powerResult.powerFactor *= 0.8f;
            powerResult.powerLeft *= 0.8f;
            powerResult.powerRight *= 0.8f;
        }
        // Captured after the icing cut. It decides below whether the burner visuals are shown.
        float   engineFactor= powerResult.powerFactor;
		// consumo il carburante:
		fuelManager.Consume(powerResult);
		fuelManager.FuelMove(FuelMoveValue);
		
		// Flight controls count as damaged when no engine is running and the APU is off.
		damageManager.control.isCurrentyDamaged = powerResult.numberOfEngineWord == 0 && !ApuOn;
		
		#region wind
		// The gust countdown is reloaded with a random duration and new random offsets each time
		// it runs out.
		if(  raffica>0 ) 
			raffica-=Time.deltaTime;
		else 
		{
			raffica = UnityEngine.Random.Range(0.0f,1.0f)*rafficaDuration;
			deltaX = UnityEngine.Random.Range(-1.0f,1.0f)*rafficaStrength;
			deltaY = UnityEngine.Random.Range(-1.0f,1.0f)*rafficaStrength;
		}
		
		// Every 5 seconds the accumulated offsets reset. In between, the current gust offsets are
		// added on every step.
		if(  resetTime<=0 ) 
		{
			resetTime = 5;
			deltaXX = 0;
			deltaYY = 0;
		}
		else 
		{
			resetTime-=Time.deltaTime;
			deltaXX += deltaX;
			deltaYY += deltaY;
		}
        #endregion
		
        // pitch motore
		float pitchMotore = baseTurbinePitchForView[Master.CameraView]+baseTurbinePitch*powerResult.noiseData.pitch;
		if( inversori>0)
		{
			pitchMotore *= 1+inversori*0.25f;
		}
		// Audio properties are written only when they differ from the current value.
		if( goAudioTurbina.GetComponent<AudioSource>().pitch != pitchMotore)
		{
			goAudioTurbina.GetComponent<AudioSource>().pitch = pitchMotore;
		}
		
		if( goAudioTurbina.GetComponent<AudioSource>().volume != powerResult.noiseData.volume )
		{
			goAudioTurbina.GetComponent<AudioSource>().volume = powerResult.noiseData.volume;
		}
		
		if( goAudioTurbina.transform.localPosition.x != (powerResult.noiseData.pan*25) )
		{
			// Pan moves the turbine source sideways, up to 25 units either way.
			goAudioTurbina.transform.localPosition = Vector3.right*powerResult.noiseData.pan*25;
		}

		// The turbine starts playing once there is volume, unless the aircraft has exploded, and
		// stops when the volume is zero.
		if(!goAudioTurbina.GetComponent<AudioSource>().isPlaying && powerResult.noiseData.volume>0 && Stato != eAereoState.ESPLOSO)
		{
			goAudioTurbina.GetComponent<AudioSource>().Play();
		}
		if(powerResult.noiseData.volume == 0 && goAudioTurbina.GetComponent<AudioSource>().isPlaying)
		{
			goAudioTurbina.GetComponent<AudioSource>().Stop();
		}
		
		// The altitude is refreshed only every AltitudeUpdateInterval. The ground height is
		// floored at zero, so terrain below y = 0 counts as sea level.
		if(  altitudeTimeLeft<=0 )
    	{
            
            
            altitudeTimeLeft = AltitudeUpdateInterval;
            
            Altitude = transform.position.y;
            Ray ray = new Ray(transform.position+Vector3.down*RayCastHeight, Vector3.down);
      		int layerMask =(1<<15)|(1<<4);
            if(Physics.Raycast(ray,out hitInfo,15000,layerMask))
            {              
                isOverSea = (hitInfo.collider.gameObject.layer==4);   
                
                
                // fix per i cost
                Altitude = transform.position.y-Mathf.Max(0f,hitInfo.point.y);
            }
    	}else{
    		altitudeTimeLeft-=Time.deltaTime;
    	}

		// fatico luci motori
		// attivito le luci motore solo oltre 90% della potenza
		if(engineFactor>0.9f)
		{
			// attivo luci retromotore
			if(goBurnDx != null)
			{
				// Above 90% power, each burner gets a fresh random scale of 0.8–0.85 and a random
				// spin every step, which makes it flicker.
				goBurnDx.transform.localScale = new Vector3(UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f));
				goBurnDx.transform.Rotate(new Vector3(0,UnityEngine.Random.Range(0,360),0));
				
			}
			if(goBurnSx != null)
			{
				goBurnSx.transform.localScale = new Vector3(UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f));
				goBurnSx.transform.Rotate(new Vector3(0,UnityEngine.Random.Range(0,360),0));
			}
		}
		
        // Dispatches the state-specific update. The ground and sea states pin Altitude to 2, which
        // overrides the raycast value while down.
        switch (Stato)
        {
            case eAereoState.INVOLO:                      
                UpdateVolo();
            break;
            
			
			//----------------------------------------------
			//      DECOLLO / ATTERRAGGIO
			//----------------------------------------------
			
          case eAereoState.DECOLLO: 
                UpdateDecollo();
            break;
            
			
          case eAereoState.ATTERRAGGIO: 
                UpdateAtterraggio();
            break;
            
          case eAereoState.AMMARAGGIO: 
                UpdateAmmaraggio();
            break;
			//  terra
			case eAereoState.ATERRA:
			case eAereoState.ATTERRATOBASE:
			case eAereoState.ATTERRATOHANGAR:
				Altitude = 2;
                UpdateTerra();
            break;
			
			//  mare
			case eAereoState.INMARE:
				Altitude = 2;
					UpdateMare();
            break;
            
          	default: break;
        }
		}
		
		//----------------
		
		
		
		var oldVelocity = Velocity;
		// queste due non coincidono con la rigidbody velocity in quanto non tutte le velocità sono assi 
		// (es quelle laterali causa deriva non sono calcolate su assi ma perpendicolari)
		Velocity = (transform.position - lastPosition)/Time.deltaTime;
		
		Accel = Vector3.SmoothDamp(Accel,(Velocity-oldVelocity)/Time.deltaTime,ref accelChangeVel,Time.deltaTime*10,400);
		
		// Must be updated last, after every position change in this step, or the next Velocity
		// will include them twice.
		lastPosition = transform.position;
	}
	
	public void SetPosition(Vector3 Position)
	{
		// lastPosition is moved together with the position, so a teleport does not show up as a
		// huge Velocity on the next step.
		transform.position = Position;
		lastPosition = Position;
	}
	
	public void SetPosition(float Latitude, float Longitude, float Altitude)
	{
		Vector3 position = Vector3.zero;
		// Only x and z of the converted world position are kept; the height comes from the
		// Altitude argument.
		position = RW_WorldManager.instance.WorldPositionFromCoords(Latitude, Longitude);
		SetPosition(new Vector3(position.x, Altitude, position.z));
	}
	
	protected virtual void UpdateDecollo()
    {


        // The aircraft is detached from any parent and the rigidbody is put to sleep and woken.
        // The velocity is saved before this and restored afterwards.
        transform.parent= null;
        Velocity = RigidBody.velocity;
        RigidBody.Sleep();
        RigidBody.WakeUp();
        RigidBody.velocity = Velocity;
        RigidBody.angularDrag = 3;
        // Switching to INVOLO means the next step runs UpdateVolo. The filter reset below keeps
        // the first tilt-controlled rotation from jumping.
        Stato = eAereoState.INVOLO;
		
		LowPassFilterFactor = 0.001f;
		lowPassValueq = Quaternion.Euler(transform.eulerAngles);
		TempRot.y = transform.eulerAngles.y;
    }
	
	public bool isNearToStall()
	{
		// The warning threshold is 1.15×StallSpeed, or 0.8 of that under icing without anti-ice,
		// and applies only above an Altitude of 20. For example, StallSpeed 60 gives 69, or 55.2
		// when iced.
		return Velocita < StallSpeed*1.15f*(damageManager.IceCondition && !antiIceOn?0.8f:1) && Altitude > 20;
	}
	
	
	
	protected virtual void UpdateVolo()
    {
		
        // Applies any active fuel dumping on each side every flight step.
        fuelManager.Defuel(DefuelLeft, DefuelRight);
		
		
		//------------------------------------  velocità e control
		//leggo i comandi di Pitch e Yaw e calcolo l'influenza dell'atmosfera sul punto di appoggio dell'aereo.
		
		if(Velocita<StallSpeed)
		{
			// Below stall speed the target rate is 0, which freezes the filters and removes the
			// speed-dependent part of the control sensitivity.
			LowPassFilterFactorTarget = 0;
		}else{
			// Between StallSpeed and StableFlight, the eased fraction of that range is scaled by
			// 0.1 and clamped to 0.0025..0.1.
			LowPassFilterFactorTarget = Mathf.Clamp(Easing.EaseIn((Velocita-StallSpeed)/(StableFlight-StallSpeed),EasingType.Quadratic)*0.1f,0.0025f,0.1f);
		}
				
		float aerodinamica = CoefficienteAerodinamica;
		// Bank produces yaw through sin(2×roll)×-0.6. This is zero at 0 and 90 degrees of bank and
		// reaches ±0.6 at 45 degrees.
		float floatPhysicalRotation = Mathf.Sin(transform.eulerAngles.z*Mathf.Deg2Rad*2)*-0.6f;
		
		
		
		// Scales the roll caused by uneven engine power. It is 0.025 normally and 0.075 without a
		// working stability system.
		float physicalForce = 0.125f*0.2f;

		if( !AsmOn || damageManager.asm.isCurrentyDamaged )
		{
			// il volo diventa ballerino se la stabilità è compromessa
			physicalForce *=3;
			// Each step the wobble targets take a random step of up to ±0.1 and are held within
			// ±0.3.
			targetRumoreH = Mathf.Clamp(targetRumoreH + UnityEngine.Random.Range(-0.1f,0.1f),-0.3f,0.3f);
			targetRumoreV = Mathf.Clamp(targetRumoreV + UnityEngine.Random.Range(-0.1f,0.1f),-0.3f,0.3f);
		}else{
			// se no cerca di tornare linara
			targetRumoreH = 0;
			targetRumoreV = 0;
			rumoreH = Mathf.Lerp(rumoreH,targetRumoreH,Time.deltaTime*0.5f);
		}
		// The vertical wobble eases toward its target at half a unit of deltaTime, in both
		// branches above.
		rumoreV = Mathf.Lerp(rumoreV,targetRumoreV,Time.deltaTime*0.5f);
		
		
		// Asymmetric engine power becomes a roll input through powerBalance.
		float physicalPower =  -(powerResult.powerBalance*physicalForce);
		
		
		
        if (Master.GameState == eGameState.PLAYING && !ControlsDisabled)
        {
			
			// faccio ruotare l'Aereo con inerzia intorno all'asse Z (Roll)
			// possibili errori derivati da ollerazioni nel fixedupdate (sarebbe meglio usare update)
			//-----------------
			float sense = SensibilitaBase*(1-SensibilitaProporzionaleVelocita) 
							+ LowPassFilterFactorTarget*(SensibilitaBase*SensibilitaProporzionaleVelocita)*(0.6f+(Master.Sensitivity*0.4f));
			// sense blends the base sensitivity with a speed-dependent share that grows with
			// LowPassFilterFactorTarget and the user sensitivity. Per unit input, roll turns at
			// 200 degrees per second, pitch at 100, and rudder at 1.5; bank-induced yaw is up to
			// 30×0.6.
			Quaternion rotationRoll = Quaternion.AngleAxis(Time.deltaTime*200*(-(AsseH+rumoreH+physicalPower)*sense*SpeedFactorH),transform.forward);
			
			Quaternion rotationYaw = Quaternion.AngleAxis((Time.deltaTime*30*floatPhysicalRotation*sense),Vector3.up);
			
			Quaternion rotationraffica = Quaternion.AngleAxis((Time.deltaTime*20*RudderValue*0.075f),transform.up);
			
			Quaternion rotationPitch = Quaternion.AngleAxis(Time.deltaTime*100*(AsseV+rumoreV)*sense*SpeedFactorV,transform.right);
			// The four rotations use axes taken before this step's rotation, and together they
			// replace the transform rotation directly rather than going through rigidbody torque.
			transform.rotation = rotationRoll*rotationPitch*rotationraffica*rotationYaw*transform.rotation;

		}	
		
	
		//------------- estetico (lucine trail)
		if(Mathf.Abs(AsseV)>0.6||Mathf.Abs(AsseH)>0.6)
		{
			// Wing trails show while either control axis is beyond 0.6 in magnitude.
			wingDxTrailRenderer.enabled = true;
			wingSxTrailRenderer.enabled = true;
		}else{
			wingDxTrailRenderer.enabled = false;
			wingSxTrailRenderer.enabled = false;
		}
		
		
		// cos(pitch)×cos(roll) is 1 when level and falls with attitude. For example, a 60-degree
		// bank in level pitch gives 0.5.
		float proiezioneAngolaritaAereo = (Mathf.Cos(transform.eulerAngles.x*Mathf.Deg2Rad)*Mathf.Cos(transform.eulerAngles.z*Mathf.Deg2Rad));
		
		float aerodinamicaFreni = CoefficienteAerodinamicoFreni;
        // Below 1.2×StallSpeed the airbrake adds only half its drag.
        if(Velocita<StallSpeed*1.2f)
        {
            aerodinamicaFreni = CoefficienteAerodinamicoFreni*0.5f;
        }
    

		// Reversers add a quarter of the brake coefficient. The whole brake term shrinks by a
		// quarter of each tank's fill ratio, so with both tanks full it is halved.
		aerodinamica += ( CoefficienteAerodinamicoFreni*inversori*0.25f+aerodinamicaFreni*AirBrake )
						*(1-fuelManager.getTankRatio(FuelManager.TankPosition.Left)*0.25f - fuelManager.getTankRatio(FuelManager.TankPosition.Right)*0.25f);
		if( LandingGearState == eGearState.DOWN )
		{
			aerodinamica += CoefficienteAerodinamicaCarrello;
		}
		
		if(!Stallo) 
		{
			// While not stalled, linear drag eases to 0 and angular drag to 1.
			RigidBody.drag = Mathf.Lerp(RigidBody.drag,0,Time.deltaTime);
			RigidBody.angularDrag = Mathf.Lerp(RigidBody.angularDrag,1,Time.deltaTime);
			
			if(Velocita < StallSpeed * (1+FattorePortanzaProporzionale))
			{
				
				// Below StallSpeed×(1+FattorePortanzaProporzionale), lift ramps linearly from zero
				// at StallSpeed and is reduced by attitude. For example, with StallSpeed 60 and a
				// factor of 0.5, at 75 it is half the base lift before the attitude term.
				Portanza = (BasePortanzaVolo+CoefficientePortanzaFlap)*((Velocita - StallSpeed)/(StallSpeed * FattorePortanzaProporzionale))*(1 - proiezioneAngolaritaAereo* InfluenzaAngoloNellaPortanzaVolo);
			}else {
				Portanza = BasePortanzaVolo+CoefficientePortanzaFlap;
			}
			Portanza -= PerditaPortanzaFreni*AirBrake;
			
			
			if(Velocita>0.1f)
			{
				// Drag has a quadratic part plus a 10000/speed part. Below 0.1 it is set to zero,
				// which avoids dividing by a speed near zero.
				Resistenza = Velocita*Velocita*aerodinamica*0.2f+10000/Mathf.Abs(Velocita);
			}else{
				Resistenza = 0;
			}
			
			
	
			
			// per prestazioni superiori devono incidere anche i flap e la drag dei freni
			float theoricCurrentMaxPower = 0;
			// Below AltTang, available power rises from 80% at sea level to 100% at AltTang. Above
			// it, power falls linearly by its full value over 2000 units when AltTang is under
			// 6000, otherwise over 6000; for example, AltTang 3000 at Altitude 4000 leaves half
			// power.
			if( Altitude < AltTang )
			{
				theoricCurrentMaxPower =  powerResult.powerFactor*(0.8f+0.2f*(Altitude/AltTang));
			}else if(AltTang < 6000) {
				theoricCurrentMaxPower = powerResult.powerFactor*(1-((Altitude-AltTang)/2000));
			}else{
				theoricCurrentMaxPower = powerResult.powerFactor*(1-((Altitude-AltTang)/6000));
			}
			
			Accelerazione = ( MaxPower *  theoricCurrentMaxPower - Resistenza ) / RigidBody.mass;
			
			// The length of the down vector projected on the nose is |sin(pitch)|, and multiplying
			// by sin(pitch) keeps the sign. A 30-degree nose-down attitude adds 0.25×9.81 ≈ 2.45
			// and a 30-degree nose-up attitude subtracts the same.
			float proiezioneAngoloSuAngoloLibero = Vector3.Project(Vector3.down.normalized,transform.forward.normalized).magnitude*Mathf.Sin(transform.eulerAngles.x*Mathf.Deg2Rad);
			
			
			Accelerazione += proiezioneAngoloSuAngoloLibero*9.81f;
			
			
			// Correggo l'orientamento a seconda del vento
			// Gestione del vento
			// Se siamo a bassa quota il vento viene attutito
			if( Altitude > 10 )
			{
				windTo = wind;
			}else{
				windTo = wind/10;
			}
			
			// The wind eases in over about a second instead of jumping when its target changes.
			windCurrent = Vector3.Lerp(windCurrent, windTo, Time.deltaTime);
			
			if(RudderValue != 0)
			{
				// raffica quando la timoniera gioca..
				Vector3 vab = Vector3.Project(transform.right,windCurrent);
				
			
				
				// With rudder applied, extra drift is added along the part of the wing axis that
				// lies along the wind, scaled by 1.05×|windTo|×RudderValue.
				transform.position += (windCurrent+(vab)*(1.05f*windTo.magnitude)*(RudderValue))*Time.deltaTime;
			}else{
				transform.position += windCurrent*Time.deltaTime;
			}

			// Thrust is applied along the nose. The velocity is then turned toward the nose while
			// keeping its speed, by a fraction LowPassFilterFactorTarget×FattoreInerzialeVelocita
			// per step.
			RigidBody.AddRelativeForce(0,0,Accelerazione,ForceMode.Acceleration);
			RigidBody.velocity = Vector3.Lerp(RigidBody.velocity,  transform.forward*RigidBody.velocity.magnitude  ,LowPassFilterFactorTarget*FattoreInerzialeVelocita );

           var weatherEffect = 0f;
           // Microbursts happen only when there is a weather risk and the aircraft is below the
           // cloud base. Random.Range(0, 1000) returns 0..999, so a risk of 0.3 picks the burst
           // branch about 30% of the time.
           if (this.weatherManager.targetRisk > 0)
           {
                if (transform.position.y < Master.currentPlayBox.weather.CloudsBase )
                {
                    if (UnityEngine.Random.Range(0, 1000) < (this.weatherManager.targetRisk * 1000))
                    {
                        weatherEffect = MicroBurstForce * this.weatherManager.targetRisk * UnityEngine.Random.Range(0f, 1f) * Time.deltaTime;
                        this.currentWeatherEffect = Mathf.Lerp(this.currentWeatherEffect, weatherEffect, 0.05f);
                    }
                    else
                    {
                        // Outside a burst the effect is random in -0.4..0.3 of the force. Only its
                        // positive part reaches the position below.
                        weatherEffect = MicroBurstForce * UnityEngine.Random.Range(-0.4f, 0.3f) * Time.deltaTime;
                    }                    
                }
           }
           // The smoothed effect eases toward this step's value, and toward zero when there is no
           // risk. Only positive values push the aircraft down.
           this.currentWeatherEffect = Mathf.Lerp(this.currentWeatherEffect, weatherEffect, Time.deltaTime);
           if (this.currentWeatherEffect > 0f)
           {
               this.transform.position += Vector3.down * this.currentWeatherEffect * Time.deltaTime;
           }

			// Lift is an upward acceleration in world space, independent of the aircraft's
			// attitude.
			RigidBody.AddForce( 0, Portanza, 0,ForceMode.Acceleration);
			
			
			// Airspeed is the component of velocity relative to the wind that lies along the nose.
			Velocita = Vector3.Project(RigidBody.velocity-windCurrent,transform.forward).magnitude;
			// A stall begins below StallSpeed (0.8 of it when iced without anti-ice) above an
			// Altitude of 20, or below 20 speed at any altitude. Both branches reset stalloTime
			// and draw a spin direction.
			if(Velocita < StallSpeed*(damageManager.IceCondition && !antiIceOn?0.8f:1) && Altitude>20)
			{
				RigidBody.drag = 0.05f;
				
				stalloTime=0;
				Stallo = true;
				versoDelloStallo = 1;
				if(UnityEngine.Random.Range(0,1000)<500)
				{
					versoDelloStallo = -1;
				}
				
			}else if(Velocita<20){
				
				RigidBody.drag = 0.05f;
				
				stalloTime=0;
				Stallo = true;
				versoDelloStallo = 1;
				if(UnityEngine.Random.Range(0,1000)<500)
				{
					versoDelloStallo = -1;
				}
				
			}
			
			// After recovery stalloTime is still above 5. It counts down 1.5 times faster while
			// the nose-down pull and spin torque fade out. Entering a stall this step has just set
			// it to 0, so this part is skipped then.
			if( stalloTime > 0 )
			{
				RigidBody.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.down, transform.right), Time.deltaTime*Mathf.Clamp(stalloTime*0.1f*0.25f, 0, 1));
				RigidBody.AddRelativeTorque( 0, Easing.EaseIn(Mathf.Clamp(stalloTime*0.002f, 0, 1),EasingType.Quadratic)*2.5f*versoDelloStallo*0.005f, 0 ,ForceMode.Acceleration); 
			
				stalloTime-=Time.deltaTime*1.5f;
			}
			
		}else{
			// While stalled, drag eases to 0.05 and angular drag to 2.
			RigidBody.drag = Mathf.Lerp(RigidBody.drag,0.05f,Time.deltaTime);
			RigidBody.angularDrag = Mathf.Lerp(RigidBody.angularDrag,2,Time.deltaTime);
			// perdiamo la fisica dellaereo e partiamo con la fisica della caduta libera....
			// (ma manteniamo la wind e la inerzia del velivolo
			//niente portanza niente resistenza

			Velocita = Vector3.Project(RigidBody.velocity,transform.forward).magnitude;
			// Flying backwards relative to the nose counts as zero airspeed.
			if(Vector3.Angle(transform.forward,RigidBody.velocity)>90)
			{
				Velocita = 0;
			}
			
			// Recovery needs airspeed above 1.08×StallSpeed after more than 5 seconds of stall. It
			// restarts the filter and silences the stall alarm.
			if(Velocita>StallSpeed*1.08f&&stalloTime>5)
			{
				
				LowPassFilterFactor = 0.001f;
				lowPassValueq = Quaternion.Euler(transform.eulerAngles);
				TempRot.y = transform.eulerAngles.y;
			
				Stallo = false;
				goAudioAlarm.GetComponent<AudioSource>().Stop();
			}else{
				
				stalloTime+=Time.deltaTime;
				// perdiamo il control
				
				LowPassFilterFactor = 0.02f;
				// Only the 6000-unit falloff above AltTang is used in this branch.
				float theoricCurrentMaxPower=0;
				
				if( Altitude < AltTang )
				{
					theoricCurrentMaxPower =  powerResult.powerFactor*(0.8f+0.2f*(Altitude/AltTang));
				}else{
					theoricCurrentMaxPower = powerResult.powerFactor*(1-((Altitude-AltTang)/6000));
				}
				
				// While stalled there is thrust but no drag term.
				Accelerazione = ( MaxPower *  theoricCurrentMaxPower  ) / RigidBody.mass;
				RigidBody.AddRelativeForce(0,0,Accelerazione,ForceMode.Acceleration);
				// The velocity direction follows the nose only very slowly, at 0.01 of the normal
				// rate, so the aircraft keeps most of its momentum.
				RigidBody.velocity = RigidBody.velocity.magnitude*Vector3.Lerp(RigidBody.velocity.normalized,  transform.forward  ,LowPassFilterFactorTarget*0.01f );
				
				
				// The nose is pulled toward straight down. The pull rate grows with stalloTime and
				// reaches its maximum after 100 seconds, and the yaw torque starts ramping after
				// 0.5 seconds.
				RigidBody.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.down, transform.right), Time.deltaTime*Mathf.Clamp(stalloTime*0.01f, 0, 1));
				RigidBody.AddRelativeTorque( 0, Easing.EaseIn(Mathf.Clamp((stalloTime-0.5f)*0.02f, 0, 1),EasingType.Quadratic)*0.25f*versoDelloStallo, 0 ,ForceMode.Acceleration); 
				
				
				Portanza = 0;
			}
		}
	}
	
	public void AgganciatoCavo(int wireNumber){
		// Catching a wire only works once until Agganciato is cleared.
		if( Agganciato ) { return; }
		
		RigidBody.drag = 0.3f;
		RigidBody.angularDrag = 2;
		
		// A spring joint is added only when the object has none. It ties the aircraft to the
		// rigidbody of the object named "cavo" plus the wire number, with a slack of up to 40
		// units.
		SpringJoint j2 = gameObject.GetComponent(typeof(SpringJoint)) as SpringJoint;
		if(null == j2)
		{
			   j2=gameObject.AddComponent<SpringJoint>();
			j2.connectedBody = GameObject.Find("cavo"+wireNumber).GetComponent<Rigidbody>();
			j2.anchor = new Vector3(0,-2.0f,-8);
			
			j2.spring = 2000;
			j2.damper = 2000;
			j2.maxDistance = 40;
		}
		
		Agganciato = true;
		// Storing the wire number and Agganciato stops UpdateTerra from lifting back into flight
		// while hooked.
		WireNumber = wireNumber;
	}
	
	public void Atterraggio(Collider collider, Wheel wheel, WheelHit wheelHit)
	{	
		// When another object is under the aircraft, its name decides the surface, unless the
		// wheel is on "runway".
		string colliderName = collider.name;
		
		if(AircraftOver!=null && colliderName!="runway")
		{
			colliderName = AircraftOver.name;
		}
		
		if(Stato==eAereoState.INVOLO)
		{
			// On the first contact from flight, touch counting restarts and the parents of the
			// aircraft below (or else of the collider) are searched upward for a TargetTag to
			// record where it landed.
			wheelTouches = 0;
			AtterratoIn = string.Empty;
			
			Transform parentTransform;
			if(AircraftOver != null && (AircraftOver.transform.parent != null)) parentTransform = AircraftOver.transform.parent;
			else parentTransform = collider.transform.parent;
					
			while(  parentTransform != null && string.IsNullOrEmpty(AtterratoIn) )
			{
				TargetTag tag = parentTransform.GetComponent<TargetTag>() as TargetTag;
				
				if(tag != null)
				{
					AtterratoIn = tag.Name;
				}else{
					parentTransform = parentTransform.transform.parent;
				}
			}
			Debug.Log("Atterrato in:"+AtterratoIn);
			
			// The touchdown update runs on the next step and checks the gear.
			Stato = eAereoState.ATTERRAGGIO;
		}
		else
		{
			// Later contacts feed the ground update's touch window. The state set here is on the
			// level's active aircraft: below 2 speed it counts as parked at base, otherwise as on
			// the ground.
			wheelTouches++;
			if ( Level.ActiveLevel.ActiveAircraft.Velocita < 2.0f )
			{
				Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATTERRATOBASE;
			}
			else
			{
				Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATERRA;
			}
		}
		// Each surface name sets a speed limit, a terrain brake and a contact class. Unknown names
		// and the ocean use negative limits, so any speed at all is over the limit.
		float terrainBrakeFactor;
		Aircraft.ContactType contactType;
		float maxSpeed = this.MaxLandingSpeed;
		switch(colliderName)
		{
            case "runway":
            case "over_runway":
				maxSpeed = this.MaxLandingSpeed;
				terrainBrakeFactor = 0;
				contactType = Aircraft.ContactType.Asfalto;
				break;
			case "over_desert_runway":
				maxSpeed = this.MaxLandingSpeed * 0.95f;
				terrainBrakeFactor = 0;
				contactType = Aircraft.ContactType.Terra;
				break;
			case "street":
			case "over_street":
			case "stradahangar":
			case "over_stradahangar":
				maxSpeed = 50;
				terrainBrakeFactor = 5;
				contactType = Aircraft.ContactType.Terra;
				break;
			case "streettaxi":
			case "over_stradaext":
				maxSpeed = this.MaxTaxiSpeed;
				terrainBrakeFactor = 5;
				contactType = Aircraft.ContactType.Asfalto;
				break;
			case "Ocean":
				maxSpeed = -10000;
				terrainBrakeFactor = 300;
				contactType = Aircraft.ContactType.Mare;
				// Hitting the ocean adds a pitching impulse that grows with speed.
				this.RigidBody.AddTorque(transform.right * (this.Velocita * 100000f), ForceMode.Impulse);
				break;
			default:
				contactType = Aircraft.ContactType.Terra;
				maxSpeed = -5000;
				terrainBrakeFactor = 30;
				break;
		}
		// Terrain braking grows with the speed above half the limit. For example, on a street at
		// 40 speed, 5×(40-25) = 75.
		if (this.Velocita > maxSpeed / 2)
		{
			wheel.terrianBrake = terrainBrakeFactor * (this.Velocita - maxSpeed / 2);
		}
		// This is the vertical speed in either direction. The damage adds 10 per unit over the
		// speed limit and 10 per unit of vertical speed, clamped to 0..100000. For example, 70 on
		// a runway limited to 80 with a vertical speed of 3 gives -100+30, which clamps to 0.
		float landingSpeed = Vector3.Project(this.Velocity, Vector3.down).magnitude;
		float brokenFactor = Mathf.Clamp((this.Velocita - maxSpeed) * 10 + landingSpeed * 10, 0f, 100000f);
		if (landingSpeed > this.MaxVerticalLandingSpeed)
		{
			// Exceeding the vertical landing limit adds 10000 on top of the clamped value.
			brokenFactor += 10000f;
		}
		wheel.addBrokenFactor(brokenFactor);
		// Wheels that stand in for the fuselage add ground drag of 1.5× the base, multiplied by
		// (4-speed)×5 below 4. For example, at speed 2 the factor becomes ×10.
		if (wheel.simulateFuseSkid)
		{
			this.fattoreAerodinamicoRuntimeTerra = this.fattoreAerodinamicoTerra * 1.5f;
			if (this.Velocita < 4)
			{
				this.fattoreAerodinamicoRuntimeTerra *= (( 4 - this.Velocita) * 5);
			}
			wheel.OnTerrain(this.Velocita * 5);
			// A fuselage skid starts only on the wheel's first contact, on asphalt, above 30
			// speed. Otherwise skid particles appear with a chance that rises with speed; at 23
			// the threshold is 600 of 1..999, about 40%.
			if (wheel.touchCount == 0 && this.Velocita > 30.0f && contactType == Aircraft.ContactType.Asfalto)
			{
				this.fuseSkidding = true;
				wheel.Skid(0.1f);
			}
			else if (UnityEngine.Random.Range(1, 1000) > 1000.0f - (this.Velocita - 3) * 20)
			{
				wheel.SkidParticle(0.1f);
			}
			// Fuselage contact off asphalt, or above 63 speed, adds 1000 damage each.
			if (contactType != Aircraft.ContactType.Asfalto)
			{
				wheel.addBrokenFactor(1000);
			}
			if (this.Velocita > 63.0f)
			{
				wheel.addBrokenFactor(1000);
			}
		}
		else
		{
			// A normal wheel skids on its first touch of asphalt above 30, by speed/15. Off
			// asphalt it reports terrain contact instead.
			if (wheel.touchCount == 0 && this.Velocita > 30.0f && contactType == Aircraft.ContactType.Asfalto)
			{
				wheel.Skid(this.Velocita / 15);
			}
			if (contactType != Aircraft.ContactType.Asfalto)
			{
				wheel.OnTerrain(this.Velocita);
			}
		}
		if (contactType == Aircraft.ContactType.Mare)
		{
			this.goSplash.transform.position = wheel.transform.position;
			this.goSplash.GetComponent<ParticleEmitter>().emit = true;
		}
		// The touch count goes up after the first-touch checks above, so those checks see 0 only
		// on the wheel's first contact.
		wheel.touchCount++;
		// The wheel breaks and the crash sound plays once its health is below zero.
		if (wheel.healt < 0.0f || brokenFactor < -6000)
		{
			this.goAudioCrash.GetComponent<AudioSource>().Play();
			wheel.Broke();
		}
	}
	
	protected void UpdateAtterraggio()
	{
		// Touching down without the gear down or unlocked is treated as a crash.
		if(LandingGearState != eGearState.DOWN && LandingGearState != eGearState.UNLOCK)
		{
			Collisione(string.Empty);
			return;
		}
		
		Stallo = false;
		goAudioAlarm.GetComponent<AudioSource>().Stop();
		
		// Gives the wheels 0.3 seconds to report contacts before UpdateTerra may return to flight.
		wheelTouchesTimeLeft = 0.3f;
		#region ok
		// Vertical velocity is removed at touchdown so the aircraft does not bounce off the
		// runway.
		RigidBody.velocity = new Vector3(Velocity.x,0,Velocity.z);
		Stato = eAereoState.ATERRA;
		RigidBody.drag = 0.1f;
		RigidBody.angularDrag = 0.2f;
		#endregion		
	}
	
	protected virtual void UpdateAmmaraggio()
	{
		// Landing on water is allowed only with the gear fully up; any other gear state crashes.
		if( LandingGearState != eGearState.UP  )
		{
			this.Collisione(string.Empty);
			return;
		}
		
		Stallo = false;
		goAudioAlarm.GetComponent<AudioSource>().Stop();
		wheelTouchesTimeLeft = 0.3f;
		#region ok
		// Unlike a runway touchdown, the full velocity, including its vertical part, is kept on
		// water.
		RigidBody.velocity = new Vector3(Velocity.x,Velocity.y,Velocity.z);
		Stato = eAereoState.INMARE;
		RigidBody.drag = 0.1f;
		RigidBody.angularDrag = 2.0f;
		#endregion		
	}
	
	protected void UpdateTerra()
    {
		Stallo = false;
		
		// The rate goes from 0.02 at StallSpeed to 0.04 at StableFlight, and below 0.02 at lower
		// speeds.
		LowPassFilterFactorTarget = 0.02f+((Velocita-StallSpeed)/(StableFlight-StallSpeed))*0.02f;
		
		Vector3 vForward = Vector3.Project(RigidBody.velocity,transform.forward);
		
		
        // Velocita is the unsigned forward speed. frontForce records whether the aircraft is
        // actually rolling forward.
        Velocita = vForward.magnitude;
		
		Vector3 velLocal = transform.InverseTransformDirection(RigidBody.velocity);
        bool frontForce = velLocal.z > 0;
		
		
		// kill collision detection if wheels loss contact
		if (wheelTouchesTimeLeft < 0)
		{
			// At the end of each 0.3-second window, if Atterraggio counted no wheel touches and
			// the aircraft is not hooked while playing, it returns to flight and stops this step's
			// ground update.
			if (wheelTouches == 0 && !Agganciato && Master.GameState == eGameState.PLAYING)
			{
				// strappo il terreno fino ad essere volo o volare
				UpdateDecollo();
				return;
			}
			wheelTouchesTimeLeft = 0.3f;
			wheelTouches = 0;
		} else {
			wheelTouchesTimeLeft -= Time.deltaTime;
		}
		
		
		wingDxTrailRenderer.enabled = false;
		wingSxTrailRenderer.enabled = false;
		
		// leva gradualmente le ruote
		wheelFront.suspensionDistance = 0.21f+Mathf.Min(0.02f,(Mathf.Abs(deltaYY)*UnityEngine.Random.value)*(1-Mathf.Max(0,(StallSpeed-Velocita)/StallSpeed)));
		wheelLeft.suspensionDistance = 0.21f+Mathf.Min(0.02f,(Mathf.Abs(deltaYY)*UnityEngine.Random.value)*(1-Mathf.Max(0,(StallSpeed-Velocita)/StallSpeed)));
		wheelRight.suspensionDistance = 0.21f+Mathf.Min(0.02f,(Mathf.Abs(deltaYY)*UnityEngine.Random.value)*(1-Mathf.Max(0,(StallSpeed-Velocita)/StallSpeed)));
		wheelBack.suspensionDistance = 0.21f+Mathf.Min(0.02f,(Mathf.Abs(deltaYY)*UnityEngine.Random.value)*(1-Mathf.Max(0,(StallSpeed-Velocita)/StallSpeed)));

		
		
		// A quarter of the engine imbalance is steered against. The sign flips when reversers push
		// against forward motion.
		float antiHungTurn = -powerResult.powerBalance*0.25f;
		
		if(inversori>0 && frontForce)
		{
			antiHungTurn*=-1;
		}
		
		// sterzo
		// calcolo l'angolo massimo utile
		float curSteerMaxTurn = Mathf.Clamp01(steeringCurve.Evaluate(Mathf.Clamp01(Velocita/100)))*65;
		
		
		float curRotSpeed = 0;
		// With the keyboard, the steer angle is (correction + AsseH)×(5 + limit), clamped to ±75.
		// For example, AsseH 0.5 with a limit of 20 gives 12.5 degrees.
		if(Master.InputKeyboard)
		{
			// rotazione delle ruote
			curRotSpeed = Mathf.Clamp(AsseH*70,-65,65);
			
			// sterzo 
			// fix valori >90 == 0
			wheelFrontScript.steerAngle = Mathf.Clamp((antiHungTurn+AsseH)*(5+curSteerMaxTurn),-75,75);
		}else{
			// rotazione delle ruote 
			// sterzo delle ruote rispetto la povenienza della spinta
			curRotSpeed = Mathf.Clamp(-InputManager.ActiveInputManager.YawNoSens/90*70,-65,65) ;
			
			// sterzo delle ruote rispetto alla spinta del simulatore
			wheelFrontScript.steerAngle = Mathf.Clamp(((antiHungTurn-InputManager.ActiveInputManager.YawNoSens/90)*(curSteerMaxTurn+5)),-75,75);
		}

        if (Velocita > 10f)
        {
            // Above 10 speed, the steer angle also adds a direct yaw torque, so the aircraft turns
            // even when the tyres slip.
            this.RigidBody.AddRelativeTorque(0f, Time.deltaTime * this.wheelFrontScript.steerAngle * this.simulateSteeringForce, 0f, ForceMode.VelocityChange);
        }
	 
		// applico danni alle ruote
		if(damageManager.wheelDeflated.isCurrentyDamaged)
		{
			// Deflated tyres make every wheel's steering wander toward random angles within ±45.
			// Above 20 speed the tyres keep deflating in proportion to speed.
			wheelLeftScript.steerAngle = wheelRightScript.steerAngle = wheelBackScript.steerAngle = Mathf.LerpAngle(wheelLeftScript.steerAngle,UnityEngine.Random.Range(-45,45),Time.deltaTime*2);
			
			wheelFrontScript.steerAngle = Mathf.LerpAngle(wheelFrontScript.steerAngle,UnityEngine.Random.Range(-45,45),Time.deltaTime*2);
			
			if(Velocita > 20)
			{
				wheelFront.GetComponent<Wheel>().Deflate( Velocita*0.15f );
				wheelRight.GetComponent<Wheel>().Deflate( Velocita*0.15f );
				wheelLeft.GetComponent<Wheel>().Deflate( Velocita*0.15f );
				wheelBack.GetComponent<Wheel>().Deflate( Velocita*0.15f );
			}
		}

		// se le ruote girano di piu rispeto alla normale
		if(Mathf.Abs(curRotSpeed)>40 && Velocita>50 && UnityEngine.Random.Range(0,100) >97) 
		{
			// Hard steering above 50 speed skids the front wheel on about 2% of steps, since only
			// 98 and 99 of 0..99 pass.
			wheelFront.GetComponent<Wheel>().Skid( Velocita*0.1f );
		}


		// Only the yaw of the front wheel mesh changes; its other angles are kept.
		goWheelMeshFront.transform.localEulerAngles = new Vector3(goWheelMeshFront.transform.localEulerAngles.x,curRotSpeed,goWheelMeshFront.transform.localEulerAngles.z);
		
		//calcola l'azione di portanza delle ali
		
		float proiezioneAngoloSuAngoloLibero = (Mathf.Cos(transform.eulerAngles.x*Mathf.Deg2Rad)*Mathf.Cos(transform.eulerAngles.z*Mathf.Deg2Rad));
		
		// Ground lift is half the base lift at StallSpeed and the full base at
		// StallSpeed×(1+FattorePortanzaProporzionale). Nose-up pitch adds min((1-cos pitch)×700,
		// 9); for example, 5 degrees adds about 2.7.
		float aerodinamica = CoefficienteAerodinamica;
		if(Velocita<StallSpeed*(1+FattorePortanzaProporzionale))
		{
			Portanza = (BasePortanzaTerra+CoefficientePortanzaFlap)*(0.5f+(Velocita - StallSpeed)/(StallSpeed * FattorePortanzaProporzionale)*0.5f)*(1 - proiezioneAngoloSuAngoloLibero*InfluenzaAngoloNellaPortanzaTerra)
											+Mathf.Min((1-Mathf.Cos(transform.eulerAngles.x*Mathf.Deg2Rad))*700,9);
		}else {
			Portanza = BasePortanzaTerra+CoefficientePortanzaFlap+Mathf.Min((1-Mathf.Cos(transform.eulerAngles.x*Mathf.Deg2Rad))*700,9);
		}
		
        // For the "RBJ30" aircraft, lift drops to 10% while its fuselage skids.
        if (fuseSkidding && Master.Aircraft.Equals("RBJ30"))
		{
			Portanza*=0.1f;
		}
		
		
		if(Velocita>0.1f)
		{
			// Ground drag adds the base terrain factor and the runtime skid factor, plus
			// 2000/speed. Below 0.1 speed it is zero.
			Resistenza = Velocita*Velocita*aerodinamica*(fattoreAerodinamicoTerra+fattoreAerodinamicoRuntimeTerra)+2000/Mathf.Abs(Velocita);
		}else{
			Resistenza = 0;
		}
		
		// The skid drag fades by half a unit of deltaTime per step once contacts stop renewing it.
		fattoreAerodinamicoRuntimeTerra = Mathf.Lerp(fattoreAerodinamicoRuntimeTerra,0,Time.deltaTime*0.5f);
		
		Portanza -=5*AirBrake;
		
		float otherBrakes = 0;

		// The brake strength is 10 + 0.35/speed², with speed floored at 0.1, so it is about 45 at
		// rest. It drops by 25% without the airbrake and by up to 85% with full tanks, then is
		// scaled by GearBrake.
		float factorBrakePowerTargetSpeed = 10+(0.35f/(Mathf.Max(Velocita,0.1f)*Mathf.Max(Velocita,0.1f)));
		
		if( AirBrake == 0 )
		{
			factorBrakePowerTargetSpeed *= 0.75f;
		}
		
		factorBrakePowerTargetSpeed = factorBrakePowerTargetSpeed * (1-(fuelManager.getTankRatio())*0.85f) * GearBrake;
		
		if(damageManager.brake.isCurrentyDamaged)
		{
			factorBrakePowerTargetSpeed =0;
		}
		
		// Icing with anti-ice keeps 70% of the braking. Without it, 75% moves to otherBrakes,
		// which only the right wheel receives, and 10% stays on both.
		if(damageManager.IceCondition)
		{
            if(AntiIceOn)
            {
                factorBrakePowerTargetSpeed *=0.7f; // elimino EFFETTO
            }
            else{
			    otherBrakes = factorBrakePowerTargetSpeed*0.75f;
			    factorBrakePowerTargetSpeed*=0.1f;
            }
		}
		
		factorBrakePowerTargetSpeed = FattorePotenzaFreni * factorBrakePowerTargetSpeed;
		
        // brakeFix starts at 1, is reduced by forward power at low speed, and is finally scaled by
        // 1e-9. For example, a brake strength of 10 with brakeFix 1 gives a torque of 1e-8.
        float brakeFix = 1;
        
        
		if(inversori>0)
		{
            // Reverse thrust acts only while rolling forward. Rolling backwards with reversers
            // leaves just the drag.
            if (frontForce)
            {
                Accelerazione = ( (-MaxPower*PotenzaInversori)*inversori*powerResult.powerFactor - Resistenza ) / RigidBody.mass;
            }
            else
            {
                Accelerazione = (0 - Resistenza) / RigidBody.mass;
            }
            
		}else{
            Accelerazione = ( MaxPower * powerResult.powerFactor - Resistenza ) / RigidBody.mass;
            if(powerResult.powerFactor>0)
            {
                // With thrust on, brakeFix becomes (1-power)×min(speed,20)/20. For example, half
                // power at 20 speed gives 0.5.
                brakeFix = (1-powerResult.powerFactor)*(Mathf.Clamp(Velocita,0,20)/20);  
            }
		}
        brakeFix *= 0.000000001f;
		
		// set the brak on the wheel script
	
		wheelLeft.brakeTorque = (factorBrakePowerTargetSpeed+ wheelLeftScript.terrianBrake) *brakeFix;
		wheelRight.brakeTorque = (factorBrakePowerTargetSpeed+ wheelRightScript.terrianBrake+otherBrakes)*brakeFix;
		
		// The rear wheel brakes only while the gear is damaged.
		if(damageManager.gear.isCurrentyDamaged)
		{
			wheelBack.brakeTorque = (factorBrakePowerTargetSpeed+ wheelBackScript.terrianBrake)*brakeFix;
		}
		
        RigidBody.AddRelativeForce(0,0,Accelerazione,ForceMode.Acceleration);
		// Ground lift is applied only above half power, and not in reverse.
		if(powerResult.powerFactor>0.5f && inversori<=0)
			RigidBody.AddForce(0, Portanza, 0,ForceMode.Acceleration);

		
		// Eases from 0 at rest to 1 at StallSpeed and above, so rotation torque needs speed.
		float antiStall = Easing.EaseIn(1-Mathf.Max(0,(StallSpeed-Velocita)/StallSpeed),EasingType.Quartic);
		
		// Drag rises with speed squared, limited to 0.01..0.2. For example, 100 speed gives 0.04.
		RigidBody.drag = Mathf.Clamp((Velocita*Velocita)/250000f,.01f,0.2f);
		
		if(Master.InputKeyboard)
		{
            // Pulling up works only while the local pitch angle is above 180, which is nose level
            // or up. Pushing down works only within about 6 degrees up to 5 degrees down of level.
            if( AsseV > 0 )
            {
                // FIX ROTAZIONE
                if(transform.localEulerAngles.x>180)
                    RigidBody.AddRelativeTorque(Time.deltaTime*antiStall*AsseV*TakeOffTorque,0,0,ForceMode.VelocityChange);
            }
            else
            {
                if(transform.localEulerAngles.x>354 || transform.localEulerAngles.x<5)
                    RigidBody.AddRelativeTorque(Time.deltaTime*antiStall*AsseV*TakeOffTorque,0,0,ForceMode.VelocityChange);
            }
			
		}else{
            // The tilt path uses Pitch/20, clamped to ±1, under the same angle windows.
            if( InputManager.ActiveInputManager.Pitch > 0 )
            {
                // FIX ROTAZIONE
                if(transform.localEulerAngles.x>180)
                    RigidBody.AddRelativeTorque(Time.deltaTime*antiStall*Mathf.Clamp(InputManager.ActiveInputManager.Pitch/20,-1,1)*TakeOffTorque,0,0,ForceMode.VelocityChange);
            }
            else
            {
                if(transform.localEulerAngles.x>354 || transform.localEulerAngles.x<5)
                    RigidBody.AddRelativeTorque(Time.deltaTime*antiStall*Mathf.Clamp(InputManager.ActiveInputManager.Pitch/20,-1,1)*TakeOffTorque,0,0,ForceMode.VelocityChange);
            }
		}
        
    }
	
	/// <summary>
	/// Virtual hook for sea behaviour; in this class it does nothing.
	/// </summary>
	protected virtual void UpdateMare()
	{
	
		
	}
	
	
	
	
	public virtual void ReplayPauseChanged(bool ReplayPaused)
	{
		// On pause, the method remembers which one-shot and flap sounds were playing and pauses
		// them. The turbine is stopped.
		if( ReplayPaused )
		{
			goAudioTurbina.GetComponent<AudioSource>().Stop();
			audioGearPlaying = goAudioGear.GetComponent<AudioSource>().isPlaying;
			audioExplosionPlaying = goAudioExplosion.GetComponent<AudioSource>().isPlaying;
			audioCrashPlaying = goAudioCrash.GetComponent<AudioSource>().isPlaying;
			
			goAudioGear.GetComponent<AudioSource>().Pause();
			goAudioExplosion.GetComponent<AudioSource>().Pause();
			goAudioCrash.GetComponent<AudioSource>().Pause();
			
			audioFlaps_Start_Playing = goAudioFlap_Start.GetComponent<AudioSource>().isPlaying;
			audioFlaps_End_Playing = goAudioFlap_End.GetComponent<AudioSource>().isPlaying;
			audioFlaps_Loop_Playing = goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying;
			
			goAudioFlap_Start.GetComponent<AudioSource>().Pause();
			goAudioFlap_End.GetComponent<AudioSource>().Pause();
			goAudioFlap_Loop.GetComponent<AudioSource>().Pause();
		}else{
			// On resume, the turbine and flap sounds restart only if the aircraft has not
			// exploded. Gear, explosion and crash sounds restart whenever they were playing at
			// pause.
			if( Stato != eAereoState.ESPLOSO )
			{
				goAudioTurbina.GetComponent<AudioSource>().Play();
				if( audioFlaps_Start_Playing)
				{
					goAudioFlap_Start.GetComponent<AudioSource>().Play();
				}
					
				if( audioFlaps_End_Playing)
				{
					goAudioFlap_End.GetComponent<AudioSource>().Play();
				}
				
				if( audioFlaps_Loop_Playing)
				{
					goAudioFlap_Loop.GetComponent<AudioSource>().Play();
				}
			}	
			
			
			if( audioGearPlaying )
			{
				goAudioGear.GetComponent<AudioSource>().Play();
			}
			
			if( audioExplosionPlaying )
			{
				goAudioExplosion.GetComponent<AudioSource>().Play();
			}
			
			if( audioCrashPlaying )
			{
				goAudioCrash.GetComponent<AudioSource>().Play();
			}
			
			
		}
		
	}

	public void SetAudioTurbinaDoppler(float DopplerLevel)
	{
		// Sets the turbine source's Doppler level directly.
		goAudioTurbina.GetComponent<AudioSource>().dopplerLevel = DopplerLevel;
	}

    public override void SetReplayFrame(ObjectFrame Frame)
    {
		

        ObjectFrameAircraft vFrame = Frame as ObjectFrameAircraft;
		// Velocity comes from the real time between replay frames. For example, frames 0.02
		// seconds apart with a 2-unit move give 100.
		localDeltaTime = Time.realtimeSinceStartup-lastTime;
		lastTime = Time.realtimeSinceStartup;
		Velocity = (vFrame.Position - transform.position)/localDeltaTime;
		Velocita = vFrame.Velocity.magnitude;
		

		if(Level.ActiveLevel.Ocean!=null)
		{
			Level.ActiveLevel.Ocean.ReplayUpdate(Velocity,localDeltaTime);
		}

		// Engine sound pitch e volume
		var noiseData = this.goEngineManager.getReplayNoiseData();

		// Replay reads the engine manager's replay noise data. Reversers lower the pitch here;
		// full reverse leaves 75%.
		float pitchMotore = baseTurbinePitchForView[Master.CameraView]+baseTurbinePitch*noiseData.pitch;
		if( inversori>0)
		{
			pitchMotore = pitchMotore*0.75f+pitchMotore*(1-inversori)*0.25f;
		}
		if( goAudioTurbina.GetComponent<AudioSource>().pitch != pitchMotore)
		{
			goAudioTurbina.GetComponent<AudioSource>().pitch = pitchMotore;
		}
		
		if( goAudioTurbina.GetComponent<AudioSource>().volume != noiseData.volume )
		{
			goAudioTurbina.GetComponent<AudioSource>().volume = noiseData.volume;
		}
		
		if( goAudioTurbina.transform.localPosition.x != (noiseData.pan*25) )
		{
			goAudioTurbina.transform.localPosition = Vector3.right*noiseData.pan*25;
		}

		if(!goAudioTurbina.GetComponent<AudioSource>().isPlaying && noiseData.volume>0 && Stato != eAereoState.ESPLOSO)
		{
			goAudioTurbina.GetComponent<AudioSource>().Play();
		}
		if(noiseData.volume == 0 && goAudioTurbina.GetComponent<AudioSource>().isPlaying)
		{
			goAudioTurbina.GetComponent<AudioSource>().Stop();
		}
		
		OptionA = vFrame.OptionA;
		OptionB = vFrame.OptionB;

        // An exploded frame does not move the transform; the wreck pose comes from the stored
        // collision data instead.
        if (vFrame.StatoAereo != eAereoState.ESPLOSO)
        {
            transform.position = vFrame.Position;
		    transform.eulerAngles = vFrame.EulerAngles;
		}

        // Only a change of state is acted on. Entering ESPLOSO restores the collision pose and
        // velocity, then replays the crash.
        if (Stato != vFrame.StatoAereo)
        {
            Stato = vFrame.StatoAereo;
            switch (Stato)
            {
                case eAereoState.ATERRA:
                break;
                
                case eAereoState.ESPLOSO:
                    transform.localPosition = collisionPosition;
                    transform.localEulerAngles = collisionRotation;
                    Velocity = collisionVelocity;
                    Collisione(collisionName);
                break;
            }
        }

        // The replay camera follows the crash target after an explosion and the aircraft
        // otherwise.
        if (Stato == eAereoState.ESPLOSO)
        {
            this.replayCameraDynamicTarget.target = this.crashLookTarget.transform;
            this.replayCameraDynamicTarget.velocity = this.crashLookTarget.velocity;
        }
        else
        {
            this.replayCameraDynamicTarget.target = this.transform;
            this.replayCameraDynamicTarget.velocity = Velocity;
        }
		if( Stato != eAereoState.ESPLOSO )
		{
			// Controls are copied from the frame first, so SetTail, SetAirbrake and RenderInversor
			// below draw this frame's values.
			SetFlaps(vFrame.Flaps);
			goEngineManager.setAveragePowerRequested(vFrame.Potenza);
			AirBrake = vFrame.Airbrake;
			
			AsseH = vFrame.AsseH;
			AsseV = vFrame.AsseV;
			
			inversori = vFrame.inversori;
			
			RudderValue = vFrame.rudder;
			
			// The broken-rudder visual is undone when the frame says the rudder is intact, and
			// played once when it turns broken.
			if(!vFrame.brokenRudder)
			{
				if(damageManager.rudder.rendered)
				{
					goRudder.transform.localEulerAngles = Vector3.zero;
				}
					
				damageManager.rudder.rendered = false;
			}else{
				if(!damageManager.rudder.rendered)
				{
			
					if( goRudder.GetComponent<ParticleSystem>() )
					goRudder.GetComponent<ParticleSystem>().Play();
					
					goRudder.transform.localEulerAngles = (Vector3.right*damageManager.rudder.damageAmount*5)+(Vector3.forward*damageManager.rudder.damageAmount*10f);
					damageManager.rudder.rendered = true;
				}
			}
			
			transform.position = vFrame.Position;
			transform.eulerAngles = vFrame.EulerAngles;
			
			SetTail();
			SetAirbrake();
			RenderInversor();
			

			fuelManager.leftDefuel.DefuelReplay(vFrame.defuelLeft);
			fuelManager.rightDefuel.DefuelReplay(vFrame.defuelRight);
			

			// attivito le luci motore solo oltre 90% della potenza
			if(powerResult.powerFactor>0.9f)
			{
				
				// attivo luci retromotore
				if(goBurnDx != null)
				{
					goBurnDx.transform.localScale = new Vector3(UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f));
					goBurnDx.transform.Rotate(new Vector3(0,UnityEngine.Random.Range(0,360),0));
					
				}
				if(goBurnSx != null)
				{
					goBurnSx.transform.localScale = new Vector3(UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f),UnityEngine.Random.Range(0.8f,0.85f));
					goBurnSx.transform.Rotate(new Vector3(0,UnityEngine.Random.Range(0,360),0));
				}
			}
			
			damageManager.gear.isCurrentyDamaged = vFrame.GearBroken;
		
		
			
			// sync carrello
			if( vFrame.GearState == eGearState.TODOWN || vFrame.GearState == eGearState.DOWN )
			{
				if( LandingGearState != eGearState.DOWN && LandingGearState != eGearState.TODOWN && LandingGearState != eGearState.UNLOCK)
				{
					SetLandingGearDown();
				}
			}
			
			if( vFrame.GearState == eGearState.TOUP || vFrame.GearState == eGearState.UP )
			{
				if( LandingGearState != eGearState.UP && LandingGearState != eGearState.TOUP)
				{
					SetLandingGearUp();
				}
			}
			
			if( LandingGearState == eGearState.UNLOCK && vFrame.GearState == eGearState.DOWN )
			{
				ReplayRepairGearAnimation();
			}
			
			
			
			// Copied last so that the checks above compare against the previous gear state.
			LandingGearState = vFrame.GearState;
		}else{
			// After an explosion only the splash is driven, with the same rules as live play.
			if( goSplash.GetComponent<ParticleEmitter>().emit )
			{
				goSplash.GetComponent<ParticleEmitter>().transform.position = new Vector3(transform.position.x,0,transform.position.z);
				// lo spento simula la fine dellevento traking
				if( RigidBody.velocity.magnitude<2 || transform.position.y > 0 )
				{
					goSplash.GetComponent<ParticleEmitter>().emit = false;
				}
			}else{
				if( RigidBody.velocity.magnitude>2 )
				{
					if( transform.position.y <= 0 )
					{
						goSplash.GetComponent<ParticleEmitter>().transform.position = new Vector3(transform.position.x,0,transform.position.z);
						goSplash.GetComponent<ParticleEmitter>().emit = true;
					}
				}
			}
		}
		
    }
	
	// influisce sulla posa come riflessa nell'animazione
	public virtual void alignCockpitAnimation(GameObject animatedModel)
	{
		
	}
	
	public override void InitReplay(ObjectFrame Frame)
	{
		// disattivo i collider delladereo
		transform.Find("Colliders_Trigger").gameObject.SetActive(false);
		transform.Find("Colliders_Physic").gameObject.SetActive(false);
		this.replayCameraDynamicTarget = new ReplayCameraDynamicTarget();
		this.replayCameraDynamicTarget.target = this.transform;
		this.replayCameraDynamicTarget.velocity = Vector3.zero;

        ObjectFrameAircraft vFrame = Frame as ObjectFrameAircraft;
        // Any joint, such as a caught wire, is removed so it cannot pull the replayed transform.
        if (transform.GetComponent<Joint>() != null)
        {
            Destroy(transform.GetComponent<Joint>());
        }
		
		Stato = vFrame.StatoAereo;
		
		transform.position = vFrame.Position;
		transform.eulerAngles = vFrame.EulerAngles;
		goEngineManager.setAveragePowerRequested(vFrame.Potenza);
		LandingGearState = vFrame.GearState;
		
		goWheelFront.GetComponent<Collider>().enabled = true;
		goWheelBack.GetComponent<Collider>().enabled = true;
		goWheelRight.GetComponent<Collider>().enabled = true;
		goWheelLeft.GetComponent<Collider>().enabled = true;
		
		goModel.SetActive(true);
		goModelDestroyed.SetActive(false);
		HookEnabled = false;
		
		if(goBurnDx != null)
		{
			goBurnDx.SetActive(true);
		}
		if(goBurnSx != null)
		{
			goBurnSx.SetActive(true);
		}
		
		
		transform.parent = null;
		RigidBody.isKinematic = true;

		damageManager.gear.isCurrentyDamaged = vFrame.GearBroken;

		
		// reset anim (fix for bug if animation speed remains)
		if( vFrame !=null )
		{
			
			
			string frontGearAnimationName = "gear_f";
			string backGearAnimationName = "gear_r";
			string leftGearAnimationName = "gear_l";
			string cameGearAnimationName = "gear_c";
			
			// A damaged gear uses the "_broke" clip for the leg given by gearInvolved; the centre
			// clip is never swapped.
			if(damageManager.gear.isCurrentyDamaged)
			{
				if(damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
					backGearAnimationName+="_broke";
				
				if(damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
					leftGearAnimationName+="_broke";
				
				if(damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
					frontGearAnimationName+="_broke";
			}
			
			
			switch(LandingGearState)
			{
			// Down states sample the gear clips at time 0, up states at their end, so the legs
			// start in the recorded pose.
			case eGearState.TODOWN: case eGearState.DOWN: case eGearState.UNLOCK:	// gear down
				ShowLandingGears();
				
				goModel.GetComponent<Animation>()[frontGearAnimationName].clip.SampleAnimation(goModel,0.0f);
				goModel.GetComponent<Animation>()[cameGearAnimationName].clip.SampleAnimation(goModel,0.0f);
				goModel.GetComponent<Animation>()[backGearAnimationName].clip.SampleAnimation(goModel,0.0f);
				goModel.GetComponent<Animation>()[leftGearAnimationName].clip.SampleAnimation(goModel,0.0f);
				break;
			case eGearState.UP: case eGearState.TOUP:	// gear up
				
				goModel.GetComponent<Animation>()[frontGearAnimationName].clip.SampleAnimation(goModel,goModel.GetComponent<Animation>()[frontGearAnimationName].clip.length);
				goModel.GetComponent<Animation>()[cameGearAnimationName].clip.SampleAnimation(goModel,goModel.GetComponent<Animation>()[cameGearAnimationName].clip.length);
				goModel.GetComponent<Animation>()[backGearAnimationName].clip.SampleAnimation(goModel,goModel.GetComponent<Animation>()[backGearAnimationName].clip.length);
				goModel.GetComponent<Animation>()[leftGearAnimationName].clip.SampleAnimation(goModel,goModel.GetComponent<Animation>()[leftGearAnimationName].clip.length);
				
				HideLandingGears();
				break;
			}
			
			
			// reimposto flaps
			SetFlaps(vFrame.Flaps);
			

			
			// Flaps snap to position by playing the transition clip at speed ±1000. For example,
			// moving from index 0 to 2 uses "flaps02", and going back from 2 to 0 plays the same
			// clip in reverse from its end.
			if(targetFlapsPositionIndex > currenFlapsPositionIndex)
			{
				
				lastFlapsAnimationName = "flaps"+(currenFlapsPositionIndex+""+targetFlapsPositionIndex);
				
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed =1000;
				goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
				
			}else if(targetFlapsPositionIndex < currenFlapsPositionIndex)
			{
				lastFlapsAnimationName = "flaps" +targetFlapsPositionIndex+""+currenFlapsPositionIndex;
				
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
				goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1000;
				goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
			}
			
			currenFlapsPositionIndex = targetFlapsPositionIndex;
			
		
		
		}
		
		goWingDxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;
		goWingSxTrailRenderer.GetComponent<TrailRenderer>().enabled = false;
		
		Level.ActiveLevel.Shadow.SetActive(true);
		
		// Clears the particles on the explosion object and every emitter on the aircraft, so
		// effects from the live run do not carry into the replay.
		foreach(ParticleEmitter pr in goExplosion.GetComponentsInChildren<ParticleEmitter>())
		{
			pr.emit = false;
			pr.ClearParticles();
		}
		
		foreach(ParticleEmitter pr in GetComponentsInChildren<ParticleEmitter>())
		{
			pr.emit = false;
			pr.ClearParticles();
		}
			
		
		goSplash.GetComponent<ParticleEmitter>().emit = false;
		goSplash.GetComponent<ParticleEmitter>().ClearParticles();
		
		
		// All sounds stop and the resume flags are cleared, so an unpause does not restart sounds
		// from before the replay.
		goAudioCrash.GetComponent<AudioSource>().Stop();
		goAudioExplosion.GetComponent<AudioSource>().Stop();	
		goAudioTurbina.GetComponent<AudioSource>().Stop();
		goAudioGear.GetComponent<AudioSource>().Stop();
		goAudioAlarm.GetComponent<AudioSource>().Stop();
		goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
		goAudioFlap_End.GetComponent<AudioSource>().Stop();
		goAudioFlap_Start.GetComponent<AudioSource>().Stop();
		fuelManager.fuelMoveAudio.Stop();
		
		audioGearPlaying = false;
		audioExplosionPlaying = false;
		audioCrashPlaying = false;
		
    }
	
    public override ObjectFrame RecordReplayFrame( )
    {
        ObjectFrameAircraft vFrame = new ObjectFrameAircraft();
		
		// Pending events move into this frame and are cleared, so each is recorded in one frame
		// only.
		vFrame.Events = PendingReplayEvents;
		PendingReplayEvents = string.Empty;
		
        vFrame.StatoAereo =  Stato ;
        vFrame.Potenza = this.powerResult.powerFactor;
		vFrame.Airbrake = AirBrake;
		vFrame.AsseH = AsseH;
		vFrame.AsseV = AsseV;
		vFrame.Position = transform.position;
		vFrame.EulerAngles = transform.eulerAngles;
		vFrame.GearState = LandingGearState;
		vFrame.GearBroken = damageManager.gear.isCurrentyDamaged;
		vFrame.Flaps = Flaps;
		
		vFrame.inversori = inversori;
		vFrame.rudder = RudderValue;
		vFrame.brokenRudder = damageManager.rudder.isCurrentyDamaged;
		
		// Stores the position-derived Velocity, which includes direct transform drift, not the
		// rigidbody velocity.
		vFrame.Velocity = Velocity;
		
		vFrame.defuelLeft = DefuelLeft;
		vFrame.defuelRight = DefuelRight;
		
		vFrame.OptionA = OptionA;
		vFrame.OptionB = OptionB;
		
		vFrame.OptionAState = OptionAState;
		vFrame.OptionBState = OptionBState;
		
		return vFrame;
    }
	
	

	public void StopAudio()
	{
		// Stops only the fuel transfer sound.
		fuelManager.fuelMoveAudio.Stop();
	}
}
