/*
 * Holds an aircraft's tunable flight, camera, fuel and model settings and drives its visible and
 * physical state: control surfaces, spoilers, thrust reversers, flap presets, folding wings, hook,
 * refuel probes and landing gear. Awake caches the four main WheelColliders and builds a normal
 * and a stiffer copy of each suspension spring. ShowLandingGears and the HookEnabled setter later
 * swap these copies in, and Start poses the gear from LandingGearState. Gear commands play the
 * "gear_*" clips backwards or forwards and set a transitional state with a timer, and a gear
 * repair attempt runs as a coroutine. Collisione swaps in the destroyed model, hands motion to its
 * pieces, retargets the level camera and sets Stato to ESPLOSO, while pause events stop or resume
 * the audio sources and remember which ones were playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AircraftBase : ReplayObject
{
	#region variables
	#region Public Variables
	#region Components
	/// <summary>
	/// Reverser flap transforms, two per engine: RenderInversor reads indices i*2 and i*2+1 for
	/// engine i, so each array needs twice as many entries as goEngineManager.engines.
	/// </summary>
	public Transform[] InversorsPositive;
	public Transform[] InversorsNegative;
	public AnimationCurve steeringCurve;
	/// <summary>
	/// Requested reverser amount written by SetInversori; it is forced to 0 unless canUseInversor
	/// allows reversers, and RenderInversor eases each engine's flaps toward it.
	/// </summary>
	protected float inversori = 0;
	public bool ForceInputMobile = false;
	#endregion Components
	#region General Paramters
	[HideInInspector]
	public float FuelLeft;
	[HideInInspector]
	public Collider AircraftOver;
	[HideInInspector]
	public Dictionary<int, Collider> AircraftOverList = new Dictionary<int, Collider>();
	[HideInInspector]
	public bool AsmOn = true;
	[HideInInspector]
	public AircraftAutopilot AutoPilot = new AircraftAutopilot();
	[HideInInspector]
	public bool ControlsDisabled;
	[HideInInspector]
	public eGearState LandingGearState;
	[HideInInspector]
	public eGearState WingsState;
	/// <summary>
	/// Starts at -1, outside the 0 to 4 range that SetFlaps assigns to targetFlapsPositionIndex.
	/// </summary>
	protected int currenFlapsPositionIndex = -1;
	public bool ExponentialThrottle;
	public bool Vertical;
	public Material[] MainMaterials;
	public Material[] MainMaterialsNoNormalMAP;
	[HideInInspector]
	public float RudderValue;
	[HideInInspector]
	public float FuelMoveValue;
	[HideInInspector]
	public bool DefuelLeft;
	[HideInInspector]
	public bool DefuelRight;
	[HideInInspector]
	public bool ApuOn;
	[HideInInspector]
	protected bool antiIceOn;
	[HideInInspector]
	public float Flaps;
	/// <summary>
	/// Flap detent from 0 to 4, chosen by SetFlaps from the requested flap angle.
	/// </summary>
	protected int targetFlapsPositionIndex;
	protected string lastFlapsAnimationName;
	[HideInInspector]
	public bool flapsIsMoving;
	[HideInInspector]
	public int WireNumber;
	[HideInInspector]
	public float Altitude;
	[HideInInspector]
	public bool isOverSea;
	/// <summary>
	/// Current flight or ground state; canUseInversor, OnPausedChanged and Collisione branch on it,
	/// and Collisione sets it to ESPLOSO.
	/// </summary>
	public eAereoState Stato;
	[HideInInspector]
	public Vector3 Velocity;
	[HideInInspector]
	public Vector3 Accel;
	[HideInInspector]
	public float Velocita;
	[HideInInspector]
	public float AirBrake;
	[HideInInspector]
	public float GearBrake;
	[HideInInspector]
	public bool LandingGearVisible;
	[HideInInspector]
	public int wheelTouches;
	[HideInInspector]
	public float AsseH;
	[HideInInspector]
	public float AsseV;
	[HideInInspector]
	public float WingsAngle;
	[HideInInspector]
	public bool Stallo;
	[HideInInspector]
	public float inputVertical;
	[HideInInspector]
	public float inputHorizontal;
	/// <summary>
	/// Set to Time.time at the moment Collisione runs.
	/// </summary>
	public float EsplosoTime;
	
	#endregion General Paramters
	
	#region Flight Parameters
	public float simulateSteeringForce = 0.01f;
	
	public bool NoLoop = true;
	public bool AileronRudder = true;
	public float AltitudeUpdateInterval = 0.2f;
	public float CoefficienteAerodinamica = 3.0f;
    public float CoefficienteAerodinamicaCarrello = 100.0f;
    public float CoefficienteAerodinamicoFreni = 150.0f;
    public float PerditaPortanzaFreni = 12.0f;
    public float fattoreAerodinamicoTerra = 0.2f;
    protected float fattoreAerodinamicoRuntimeTerra;
    public float FattoreInerzialeVelocita = 5.0f;
	public float StallSpeed = 75.0f;
    public float CoefficientePortanzaFlap;
    public float FattorePortanzaProporzionale = 0.4f;
	[Header("Flight Parameter")]
	public float MaxPower;
    public float BasePortanzaVolo = 9.81f;
    public float BasePortanzaTerra = 9.7f;
	public float InfluenzaAngoloNellaPortanzaVolo = 0.1f;
    public float InfluenzaAngoloNellaPortanzaTerra = 0.1f;
    public float StableFlight = 500.0f;
    public float AltTang = 10000.0f;
    public float MaxLandingSpeed = 200.0f;
    public float MaxTaxiSpeed = 100.0f;
    public float MaxWaterLandingSpeed = 50.0f;
    public float MaxVerticalLandingSpeed = 20.0f;
    public float TakeOffTorque = 40000.0f;
	public float FattorePotenzaFreni = 1.0f;
	[Tooltip("Definisce la potenza degli inversori")]
	public float PotenzaInversori = 0.2f;
	#endregion Flight Parameters
	
    #region Camera Parameters
	[Header("Camera Parameter")]
	public float CameraDistance = 10.0f;
	public float CameraHeight = 4.0f;
	public float CameraHeightDumping = 0.85f;
	public float CameraVelocityHeightDumping = 1.0f;
	public float CameraForwardDumping =6.0f;
	public Vector3 CameraRotationDistance = new Vector3(30,25,65);
	#endregion Camera Parameters
	
	#region Control Parameters
	[Header("Controls Parameters")]
	public float SensibilitaBase = 7.3f;
	public float SensibilitaProporzionaleVelocita = 0.9589041f;
	public float SpeedFactorH = 1.0f;
	public float SpeedFactorV = 1.0f;
	public float warningSpeed = 600.0f;
	public float limitSpeed = 670.0f;
    public int AutopilotMaxSpeed = 500;
	public float groundWarningSpeed = 40.0f;
	public float groundLimitSpeed = 100.0f;

	/// <summary>
	/// Read by isControlPanelCustomized, which tests whether the panel number appears as a
	/// substring of this text.
	/// </summary>
	[Tooltip("Elenca quali sono i pannelli personalizzati dell'aereo, in questo modo si possono avere uno stesso prefab per le parti comuni e ridurre le doppie manutenzioni.\n\nEsempio: 13 significa che i pannelli 1 e 3 saranno personalizzati")]
	public string customControlPanels = string.Empty;

	#endregion
    
    #region Fuel Parameters
	[Header("Fuel Parameters")]
	public float InitialFuel = 10000.0f;
	public float FuelBurnFactor = 30.0f;
	#endregion
    
    #region Render
	[Header("Render Parameters")]
	public float BurnsLenght = 1.6f;
	#endregion Render
    
    #region Mesh Object
	[Header("Mesh Object")]
	public GameObject goModel;
	public GameObject goModelDestroyed;
	public Rigidbody crashLookTarget;
	public GameObject[] goExternalTanks;
	public GameObject goBurnSx;
	public GameObject goBurnDx;
	public GameObject goAileronLeft;
	public GameObject goAileronRight;
	public GameObject goRudder;
	public GameObject goRudderb;
	public GameObject goRudderV;
	public GameObject goRudderVb;
	public GameObject[] goSpoilersx;
	public GameObject[] goSpoilersxm;
	public GameObject[] goSpoilersy;
	public GameObject[] goSpoilersym;
	public GameObject goHook;
	public List<GameObject> goRefuels;
	public GameObject[] goFlaps;
	public GameObject[] goSlats;
	public GameObject goWingSx;
	public GameObject goWingDx;
	public GameObject goWheelFront;
	public GameObject goWheelBack;
	public GameObject goWheelMeshFront;
	public GameObject goWheelLeft;
	public GameObject goWheelRight;
	public bool hasFourLandingGear;
	public GameObject[] goWheelAux;
	#endregion Mesh Object
	
    public GameObject goWaterWheelCenter,
                     goWaterWheelFront,
                     goWaterWheelLeft,
                     goWaterWheelRight;
	
	#region Audio Object
	public GameObject goAudioCrash;
	public GameObject goAudioExplosion;
	public GameObject goAudioTurbina;
	public GameObject goAudioGear;
	public GameObject goAudioAlarm;
	public GameObject goAudioWings;
	public GameObject goAudioFlap_Start;
	public GameObject goAudioFlap_Loop;
	public GameObject goAudioFlap_End;
	public AudioSource goAudioRepairGear;
	#endregion Audio Object
	
	#region Effects
	public GameObject goExplosion;
	public GameObject goSplash;
	public GameObject goWingDxTrailRenderer;
	public GameObject goWingSxTrailRenderer;
	public GameObject[] goLandingMeshesOn;
    public GameObject[] goLandingMeshesOff;

    #endregion Effects
	
	#region Other fields
	public EnginesManager goEngineManager;
    public FuelManager fuelManager;
    public WeatherManager weatherManager;
	[HideInInspector]
	public string CollisionName = string.Empty;
	#endregion
	
    /// <summary>
    /// Assigned from GetComponent in Start, so it is null until then.
    /// </summary>
    public Rigidbody RigidBody;
	#region Private Variables
	//Variabili inizializzate nel codice
	protected float stalloTime;
	protected float wheelTouchesTimeLeft = 0.3f;
	/// <summary>
	/// Gear transition countdown; SetLandingGearDown and SetLandingGearUp both reset it to 9
	/// seconds.
	/// </summary>
	protected float timeGearLeft = 5.0f;
	protected float timeStopLeft = 1.7f;
	protected float aileronLeftAngle = 0;
	protected float aileronRightAngle = 0;
	protected bool Agganciato;
	protected float Resistenza;
	protected float Portanza;
	protected float Accelerazione;
	protected bool TonneauDx;
	protected bool TonneauSx;
	protected bool Loop;
	protected float LoopAngle;
	protected float TonneauAngle;
	protected Vector3 lastPosition;
	//FIELD LOD
	protected float altitudeTimeLeft = 0.0f;
	//END FIELD LOD
	//FIELD WHEELS
	protected WheelCollider wheelFront, wheelLeft, wheelRight, wheelBack;
	/// <summary>
	/// Per-wheel helper components cached in Awake; Collisione deactivates all four.
	/// </summary>
	protected Wheel wheelFrontScript, wheelLeftScript, wheelRightScript, wheelBackScript;
	/// <summary>
	/// Local positions of the front and back wheels, captured in Awake before anything moves them.
	/// </summary>
	protected Vector3 wheelFrontPosition, wheelBackPosition;
	/// <summary>
	/// Normal and "Carrier" suspension copies built in Awake; the Carrier set has 1.5 times the
	/// spring force and is applied by HookEnabled, while ShowLandingGears restores the normal set.
	/// </summary>
	protected JointSpring wheelFrontSpring, wheelBackSpring, wheelLeftSpring, wheelRightSpring,
		wheelBackCarrierSpring, wheelFrontCarrierSpring, wheelLeftCarrierSpring,
		wheelRightCarrierSpring;
	//END FIELD WHEELS
	protected TrailRenderer wingDxTrailRenderer, wingSxTrailRenderer;
	protected bool hookEnabled;
	private bool refuelEnabled;
	private int previousCameraView;
	protected bool audioGearPlaying;
	protected bool audioExplosionPlaying;
	protected bool audioCrashPlaying;
	protected bool audioFlaps_Start_Playing;
	protected bool audioFlaps_Loop_Playing;
	protected bool audioFlaps_End_Playing;
	[HideInInspector]
	public bool OptionA;
	[HideInInspector]
	public bool OptionB;
	[HideInInspector]
	public float OptionAState;
	[HideInInspector]
	public float OptionBState;
	#endregion
	[HideInInspector]
	public ReplayCameraDynamicTarget replayCameraDynamicTarget = new ReplayCameraDynamicTarget();
     /// <summary>
     /// Provides the gear damage state used by the repair and gear-down methods and the
     /// IceCondition flag read by updateIceCondition.
     /// </summary>
     public DamagesManager damageManager = new DamagesManager();
	[HideInInspector]
	public bool fuseSkidding;
    public float HeightFromTerrainAtStart = 4.0f;
	#region LandFunctions
    /// <summary>
    /// Indexed by the integer value of damageManager.gearInvolved in the repair methods, so its
    /// order has to match that enum's values; "_attemp" or "_recover" is appended to pick the
    /// repair clip.
    /// </summary>
    string[] gearAnimationName = new string[]{"gear_f","gear_r","gear_l","gear_c"};
	#endregion
	
	/// <summary>
	/// One eased reverser value per engine, indexed by engine number in RenderInversor, so there
	/// are four slots.
	/// </summary>
	protected float [] inversorLerpingState = new float[4];
	[HideInInspector]
	public string AtterratoIn = string.Empty;
    #region Replay related fields and methods

    [HideInInspector]
    public string CollisionDescription = string.Empty;


    #endregion
    
    #endregion Private Variables
    #endregion variables
    
    #region Methods
    
    #region Private Methods
    
    #region Flags
    /// <summary>
    /// The setter calls updateIceCondition right away, so wheel grip changes as soon as anti-ice is
    /// toggled; this needs the wheel colliders that Awake caches.
    /// </summary>
    public bool AntiIceOn {
        get {
            return antiIceOn;
        }
        set {
            antiIceOn = value;
            updateIceCondition();
        }
    }

    /// <summary>
    /// Picks stiffness values and writes them into the wheel friction curves. Without ice, sideways
    /// stiffness is 1 and forward stiffness is 0.1 everywhere. With ice and anti-ice on, front grip
    /// drops to 0.9 and 0.09 and back grip to 0.7 and 0.07. With ice and anti-ice off, all grip is
    /// 0.
    /// </summary>
    public void updateIceCondition() {

        float frontStiffness = 1f;
        float backStiffness = 1f;

        float frontExtremeStiffness = 0.1f;
        float backExtremeStiffness = 0.1f;

        if (damageManager.IceCondition) {
            if (AntiIceOn) {
                frontStiffness = 0.9f;
                frontExtremeStiffness = 0.09f;
                backStiffness = 0.7f;
                backExtremeStiffness = 0.07f;
            } else {
                frontStiffness = 0f;
                frontExtremeStiffness = 0f;
                backStiffness = 0f;
                backExtremeStiffness = 0f;
            }
        }

        // WheelFrictionCurve is a struct, so these are copies; the new stiffness only takes effect
        // once the curves are assigned back below.
        WheelFrictionCurve backFriction = wheelLeft.sidewaysFriction;
        WheelFrictionCurve backForw = wheelLeft.forwardFriction;
        WheelFrictionCurve frontFriction = wheelFront.sidewaysFriction;
        WheelFrictionCurve frontForw = wheelFront.forwardFriction;

        // The second value of each pair goes into forward friction, and the first goes into
        // sideways friction.
        backFriction.stiffness = backStiffness;
        backForw.stiffness = backExtremeStiffness;

        frontFriction.stiffness = frontStiffness;
        frontForw.stiffness = frontExtremeStiffness;


        // The curves read from wheelLeft are written to wheelLeft and wheelBack, and the front
        // values are written to wheelFront.
        wheelLeft.sidewaysFriction = backFriction;
        wheelLeft.GetComponent<WheelCollider>().forwardFriction = backForw;
        wheelBack.GetComponent<WheelCollider>().sidewaysFriction = backFriction;
        wheelBack.GetComponent<WheelCollider>().forwardFriction = backForw;
        wheelFront.GetComponent<WheelCollider>().sidewaysFriction = frontFriction;
        wheelFront.GetComponent<WheelCollider>().forwardFriction = frontForw;

    }
    #endregion

    /// <summary>
    /// Substring test on customControlPanels: with "13", panels 1 and 3 return true and panel 2
    /// returns false.
    /// </summary>
    public bool isControlPanelCustomized(int i) {
		return customControlPanels.Contains(i.ToString());
	}
	
	#region Render
	
	/// <summary>
	/// For each engine, the target is inversori while the engine is Started and 0 otherwise. The
	/// stored state moves toward the target by Lerp with t = Time.deltaTime and snaps to it once
	/// within 0.01. Example: state 0, target 1, deltaTime 0.02 gives 0.02, then about 0.04, which
	/// is an exponential approach. The transforms are only rewritten while the state still differs
	/// from the target.
	/// </summary>
	protected virtual void RenderInversor()
	{
		for (int i = 0; i < goEngineManager.engines.Length; i++)
		{
			float _inversori = inversori;

			if (goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started) {
				_inversori = 0;
			}

			if (_inversori != inversorLerpingState[i])
			{
				inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], _inversori, Time.deltaTime);
				if (Mathf.Abs(_inversori - inversorLerpingState[i]) < .01f)
					inversorLerpingState[i] = _inversori;
				
				for (int j = 0; j <= 1; j++)
				{
					// At full deployment the flaps sit at ±24 degrees about X, and the negative
					// set mirrors the positive one.
					InversorsNegative[i*2+j].localEulerAngles = - Vector3.right * 24*inversorLerpingState[i];
					InversorsPositive[i*2+j].localEulerAngles = Vector3.right * 24*inversorLerpingState[i];
				}	
			}
		}
	}
	/// <summary>
	/// Stores the requested reverser amount only in the ground and landing states that
	/// canUseInversor accepts; otherwise it stores 0, so RenderInversor folds the flaps away.
	/// </summary>
	public virtual void SetInversori(float value)
	{
		if (canUseInversor())
		{
			inversori = value;
		} 
		else 
		{
			inversori = 0;
		}
	}
	/// <summary>
	/// True only for ATERRA, ATTERRAGGIO, ATTERRATOBASE and ATTERRATOHANGAR.
	/// </summary>
	public virtual bool canUseInversor()
	{
		return (Stato == eAereoState.ATERRA ||
				Stato == eAereoState.ATTERRAGGIO ||
				Stato == eAereoState.ATTERRATOBASE ||
				Stato == eAereoState.ATTERRATOHANGAR);
	}
	
	/// <summary>
	/// Turns the AsseH and AsseV axes into surface angles. With AileronRudder the axes are mixed:
	/// left = -15H - 15V and right = 15H - 15V, so H=1, V=0 gives -15 and 15, and H=0, V=1 gives
	/// -15 on both. Without AileronRudder the angles are ±30H and the aileron meshes are rotated.
	/// Rudders yaw by half the left angle.
	/// </summary>
	protected virtual void SetTail()
	{
		if (AileronRudder) {
			aileronLeftAngle = -AsseH*15 - AsseV*15;
			aileronRightAngle = -AsseV*15 + AsseH*15;
		} else {
			aileronLeftAngle = -AsseH*30;
			aileronRightAngle = AsseH*30;	
		}
		// The aileron meshes are only moved in the unmixed mode; in the mixed mode the angles
		// reach the model through goRudderV and goRudderVb below.
		if (!AileronRudder) {
			goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
			goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
		}
		if (goRudder != null) {
			goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, aileronLeftAngle/2, goRudder.transform.localEulerAngles.z);
			if (goRudderb != null) {
				goRudderb.transform.localEulerAngles = new Vector3(goRudderb.transform.localEulerAngles.x, aileronLeftAngle/2, goRudderb.transform.localEulerAngles.z);
			}
		}
		if (goRudderV != null) {
			// In the unmixed mode both vertical surfaces pitch by AsseV*20. In the mixed mode each
			// takes one side's mixed angle, which gives elevon-style behaviour.
			if (!AileronRudder) {
				goRudderV.transform.localEulerAngles = new Vector3(AsseV*20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
				if (goRudderVb != null) {
					goRudderVb.transform.localEulerAngles = new Vector3(AsseV*20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
				}
			} else {
				goRudderV.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
				if (goRudderVb != null) {
					goRudderVb.transform.localEulerAngles = new Vector3(-aileronRightAngle, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
				}
			}
		}
	}

	/// <summary>
	/// Eases each spoiler toward ±40 times AirBrake degrees at rate Time.deltaTime*2. LerpAngle
	/// handles the 0/360 wrap that localEulerAngles returns. The "x" arrays rotate about X and the
	/// "y" arrays about Y, and the "m" arrays take the opposite sign so paired panels mirror each
	/// other.
	/// </summary>
	protected virtual void SetAirbrake()
	{
		foreach (GameObject spoiler in goSpoilersx)
		{
			spoiler.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(spoiler.transform.localEulerAngles.x, -AirBrake*40, Time.deltaTime*2), spoiler.transform.localEulerAngles.y, spoiler.transform.localEulerAngles.z);
		}
		foreach (GameObject spoiler in goSpoilersxm)
		{
			spoiler.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(spoiler.transform.localEulerAngles.x, AirBrake*40, Time.deltaTime*2), spoiler.transform.localEulerAngles.y, spoiler.transform.localEulerAngles.z);
		}
		foreach (GameObject spoiler in goSpoilersy)
		{
			spoiler.transform.localEulerAngles = new Vector3(spoiler.transform.localEulerAngles.x, Mathf.LerpAngle(spoiler.transform.localEulerAngles.y, -AirBrake*40, Time.deltaTime*2), spoiler.transform.localEulerAngles.z);
		}
		foreach (GameObject spoiler in goSpoilersym)
		{
			spoiler.transform.localEulerAngles = new Vector3(spoiler.transform.localEulerAngles.x, Mathf.LerpAngle(spoiler.transform.localEulerAngles.y, AirBrake*40, Time.deltaTime*2), spoiler.transform.localEulerAngles.z);
		}
	}
	#endregion PrivateMethod
	
	#region init
	/// <summary>
	/// Chooses shaders by QualitySet.GlobalLevel, caches the wheel colliders, their helper scripts
	/// and the trail renderers, and builds the spring copies. It then subscribes to
	/// Master.PausedChanged. Everything that touches wheels or trails later relies on this having
	/// run.
	/// </summary>
	protected virtual void Awake()
	{
		if (MainMaterials != null)
		{
			foreach (Material material in MainMaterials)
			{
                if (QualitySet.GlobalLevel == 1) {
                    material.shader = Shader.Find("CYVAVAN/Diffuse");
                }
                // For MainMaterials, quality levels of 3 and above select the mobile bumped
                // specular shader.
                if (QualitySet.GlobalLevel >= 3)
                    material.shader = Shader.Find("Mobile/Bumped Specular");
                else
                    material.shader = Shader.Find("CYVAVAN/Specular");
			}
		}
		if (MainMaterialsNoNormalMAP != null)
		{
			// Materials without a normal map get the diffuse shader at level 1 and the specular
			// shader at every other level.
			foreach (Material material in MainMaterialsNoNormalMAP)
			{
                if (QualitySet.GlobalLevel == 1) {
                    material.shader = Shader.Find("CYVAVAN/Diffuse");
                } else {
                    material.shader = Shader.Find("CYVAVAN/Specular");
                }
			}
		}
		// Each goWheel* object must carry a WheelCollider and a Wheel component; the `as` casts
		// yield null otherwise, and later accesses would fail.
		wheelFront = (goWheelFront.GetComponent(typeof(WheelCollider)) as WheelCollider);
		wheelLeft = (goWheelLeft.GetComponent(typeof(WheelCollider)) as WheelCollider);
		wheelRight = (goWheelRight.GetComponent(typeof(WheelCollider)) as WheelCollider);
		wheelBack = (goWheelBack.GetComponent(typeof(WheelCollider)) as WheelCollider);

		wheelFrontPosition = wheelFront.transform.localPosition;
		wheelBackPosition = wheelBack.transform.localPosition;

		wheelFrontScript = (wheelFront.GetComponent(typeof(Wheel)) as Wheel);
		wheelLeftScript = (wheelLeft.GetComponent(typeof(Wheel)) as Wheel);
		wheelRightScript = (wheelRight.GetComponent(typeof(Wheel)) as Wheel);
		wheelBackScript = (wheelBack.GetComponent(typeof(Wheel)) as Wheel);
		
		// The springs are copied field by field from the inspector-configured colliders, so
		// ShowLandingGears can restore them after the hook has swapped in the Carrier springs.
		wheelFrontSpring = new JointSpring();
		wheelFrontSpring.damper = wheelFront.suspensionSpring.damper;
		wheelFrontSpring.targetPosition = wheelFront.suspensionSpring.targetPosition;
		wheelFrontSpring.spring = wheelFront.suspensionSpring.spring;
		
		// Same damper and target position, with 1.5 times the spring force: a spring of 20000
		// becomes 30000.
		wheelFrontCarrierSpring = new JointSpring();
		wheelFrontCarrierSpring.damper = wheelFront.suspensionSpring.damper;
		wheelFrontCarrierSpring.targetPosition = wheelFront.suspensionSpring.targetPosition;
		wheelFrontCarrierSpring.spring = wheelFront.suspensionSpring.spring * 1.5f;

		wheelLeftSpring = new JointSpring();
		wheelLeftSpring.damper = wheelLeft.suspensionSpring.damper;
		wheelLeftSpring.targetPosition = wheelLeft.suspensionSpring.targetPosition;
		wheelLeftSpring.spring = wheelLeft.suspensionSpring.spring;
		
		wheelLeftCarrierSpring = new JointSpring();
		wheelLeftCarrierSpring.damper = wheelLeft.suspensionSpring.damper;
		wheelLeftCarrierSpring.targetPosition = wheelLeft.suspensionSpring.targetPosition;
		wheelLeftCarrierSpring.spring = wheelLeft.suspensionSpring.spring * 1.5f;

		wheelRightSpring = new JointSpring();
		wheelRightSpring.damper = wheelRight.suspensionSpring.damper;
		wheelRightSpring.targetPosition = wheelRight.suspensionSpring.targetPosition;
		wheelRightSpring.spring = wheelRight.suspensionSpring.spring;
		
		wheelRightCarrierSpring = new JointSpring();
		wheelRightCarrierSpring.damper = wheelRight.suspensionSpring.damper;
		wheelRightCarrierSpring.targetPosition = wheelRight.suspensionSpring.targetPosition;
		wheelRightCarrierSpring.spring = wheelRight.suspensionSpring.spring * 1.5f;

		wheelBackSpring = new JointSpring();
		wheelBackSpring.damper = wheelBack.suspensionSpring.damper;
		wheelBackSpring.targetPosition = wheelBack.suspensionSpring.targetPosition;
		wheelBackSpring.spring = wheelBack.suspensionSpring.spring;
		
		wheelBackCarrierSpring = new JointSpring();
		wheelBackCarrierSpring.damper = wheelBack.suspensionSpring.damper;
		wheelBackCarrierSpring.targetPosition = wheelBack.suspensionSpring.targetPosition;
		wheelBackCarrierSpring.spring = wheelBack.suspensionSpring.spring * 1.5f;
		
		wingDxTrailRenderer = goWingDxTrailRenderer.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		wingSxTrailRenderer = goWingSxTrailRenderer.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		
		Master.PausedChanged += OnPausedChanged;
	}
	
	/// <summary>
	/// Returns early when the alarm source is missing. On pause, the alarm, turbine and wing
	/// sources are stopped outright. The gear, explosion, crash and flap sources first have their
	/// playing state recorded and are then paused. On resume, only the sources recorded as playing
	/// are started again.
	/// </summary>
	protected virtual void OnPausedChanged (object sender, EventArgs e)
	{
		if (goAudioAlarm == null || goAudioAlarm.GetComponent<AudioSource>() == null) {
			return;
		}
		
		if (Master.Paused)
		{
			goAudioAlarm.GetComponent<AudioSource>().Stop();
			goAudioTurbina.GetComponent<AudioSource>().Stop();
			if (goAudioWings != null && goAudioWings.GetComponent<AudioSource>() !=null) {
				goAudioWings.GetComponent<AudioSource>().Stop();
			}
			// The flags are captured before Pause so the resume branch knows which sources to
			// restart.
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
			
		} 
		else 
		{
			// The turbine and flap sounds are not restarted once the aircraft is ESPLOSO, which
			// matches Collisione stopping them.
			if (Stato != eAereoState.ESPLOSO) {
				goAudioTurbina.GetComponent<AudioSource>().Play();
			
				if (audioFlaps_Start_Playing) {
					goAudioFlap_Start.GetComponent<AudioSource>().Play();
				}
				if (audioFlaps_End_Playing) {
					goAudioFlap_End.GetComponent<AudioSource>().Play();
				}
				if (audioFlaps_Loop_Playing) {
					goAudioFlap_Loop.GetComponent<AudioSource>().Play();
				}
			}
			if (audioGearPlaying) {
				goAudioGear.GetComponent<AudioSource>().Play();
			}
			if (audioExplosionPlaying) {
				goAudioExplosion.GetComponent<AudioSource>().Play();
			}
			if (audioCrashPlaying) {
				goAudioCrash.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	/// <summary>
	/// Caches the Rigidbody before base.Start and applies the mobile override. It clears
	/// Master.Replay, fills the tank from InitialFuel and sets the centre of mass. It then snaps
	/// the gear model to the pose that matches LandingGearState.
	/// </summary>
	protected override void Start()
	{
		RigidBody = GetComponent<Rigidbody>();
		base.Start();
		if (ForceInputMobile) { 
			Master.IsMobile = true;
			Master.InputKeyboard = false;
		}
		Master.Replay = false;
		FuelLeft = InitialFuel;
		lastPosition = transform.position;
		// GameObject.Find searches the whole scene by name rather than only this aircraft's
		// children, and that object's localPosition is used as the centre of mass in this body's
		// local space.
		RigidBody.centerOfMass = GameObject.Find("centerofmass").transform.localPosition;
		goModelDestroyed.SetActive(false);
		// Goes through the property, so the hook mesh is reset to 0 degrees when goHook exists.
		HookEnabled = false;
		if (!Master.Replay) {
			switch (LandingGearState) {	
				case eGearState.TODOWN:
				case eGearState.DOWN:
					ShowLandingGears();
					// Time 0 of each gear clip is the extended pose and the clip end is retracted,
					// so SetLandingGearUp plays the clips forward and SetLandingGearDown plays
					// them backward.
					goModel.GetComponent<Animation>()["gear_f"].clip.SampleAnimation(goModel, 0.0f);
					goModel.GetComponent<Animation>()["gear_c"].clip.SampleAnimation(goModel, 0.0f);
					goModel.GetComponent<Animation>()["gear_r"].clip.SampleAnimation(goModel, 0.0f);
					goModel.GetComponent<Animation>()["gear_l"].clip.SampleAnimation(goModel, 0.0f);
					break;
				case eGearState.UP:
				case eGearState.TOUP:
					goModel.GetComponent<Animation>()["gear_f"].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()["gear_f"].clip.length);
					goModel.GetComponent<Animation>()["gear_c"].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()["gear_c"].clip.length);
					goModel.GetComponent<Animation>()["gear_r"].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()["gear_r"].clip.length);
					goModel.GetComponent<Animation>()["gear_l"].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()["gear_l"].clip.length);
					HideLandingGears();
					break;
			}
		}
    }
    #endregion init
    
    #region Behaviour
    /// <summary>
    /// Changes only the state; colliders and animation stay as they are.
    /// </summary>
    public void GearDown()
    {
        LandingGearState = eGearState.DOWN;
    }

    /// <summary>
    /// Collapses the gear colliders before marking the gear UP.
    /// </summary>
    public void GearUp()
    {
        HideLandingGears();
        LandingGearState = eGearState.UP;
    }

    /// <summary>
    /// Runs only when the gear is currently damaged, the request names the damaged gear and the
    /// gear is DOWN. Setting UNLOCK makes repeated calls fail the guard until the coroutine sets
    /// DOWN again about 3 seconds later.
    /// </summary>
    public virtual void TryRepairGear(DamagesManager.GearInvolved gearInvolved)
    {
        if (!damageManager.gear.isCurrentyDamaged || gearInvolved != damageManager.gearInvolved || LandingGearState != eGearState.DOWN) {
            return;
        }
		LandingGearState = eGearState.UNLOCK;
        StartCoroutine(TryRepairGearAnimation());
    }

    /// <summary>
    /// Replays a repair from the stored outcome: a gear still damaged plays the "_attemp" clip and
    /// a repaired gear plays "_recover". Example: a gearInvolved value of 2 with the damage cleared
    /// gives "gear_l_recover".
    /// </summary>
    public virtual void ReplayRepairGearAnimation() {
        goAudioRepairGear.GetComponent<AudioSource>().Play();

        string animation = gearAnimationName[(int)damageManager.gearInvolved];
        animation += damageManager.gear.isCurrentyDamaged ? "_attemp" : "_recover";

        goModel.GetComponent<Animation>()[animation].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[animation].clip.length);
        goModel.GetComponent<Animation>()[animation].normalizedTime = 1;
        goModel.GetComponent<Animation>()[animation].speed = -1;
        goModel.GetComponent<Animation>().Blend(animation);
    }

    /// <summary>
    /// Decides the outcome before animating, so the clip shown matches the result. It waits 3
    /// seconds; on success it clears the damage flag and restores the gear colliders. The state
    /// returns to DOWN in both cases.
    /// </summary>
    public virtual IEnumerator TryRepairGearAnimation()
    {
		goAudioRepairGear.GetComponent<AudioSource>().Play();

        bool repairWillSuccess = damageManager.gear.RepairWillSuccess();
        string animation = gearAnimationName[(int)damageManager.gearInvolved];
        animation += repairWillSuccess ? "_recover" : "_attemp";

        // Sampling the last frame, then setting normalizedTime 1 and speed -1, makes Blend play
        // the clip backward from its end.
        goModel.GetComponent<Animation>()[animation].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[animation].clip.length);
        goModel.GetComponent<Animation>()[animation].normalizedTime = 1;
        goModel.GetComponent<Animation>()[animation].speed = -1;
        goModel.GetComponent<Animation>().Blend(animation);
        yield return new WaitForSeconds(3.0f);

        if (repairWillSuccess) {
            damageManager.gear.isCurrentyDamaged = false;
            ShowLandingGears();
        }
        LandingGearState = eGearState.DOWN;
    }
	
	/// <summary>
	/// Sets radius and suspension distance to 0 on the four main and all auxiliary colliders so the
	/// wheels stop touching the ground. It hides the deployed-gear meshes and their lights and
	/// shows the meshes meant for the retracted state.
	/// </summary>
	public virtual void HideLandingGears()
	{ 
		
		LandingGearVisible = false;
		wheelFront.radius = 0;
		wheelFront.suspensionDistance = 0;
		wheelLeft.radius = 0;
		wheelLeft.suspensionDistance = 0;
		wheelRight.radius = 0;
		wheelRight.suspensionDistance = 0;
		wheelBack.radius = 0;
		wheelBack.suspensionDistance = 0;
		
		foreach (GameObject go in goWheelAux)
		{
			go.GetComponent<WheelCollider>().radius = 0;
			go.GetComponent<WheelCollider>().suspensionDistance = 0;
		}
        foreach (GameObject g in goLandingMeshesOn)
        {
            g.SetActive(false);
            MeshHelper.HideMesh(g.transform);

            foreach (Light l in g.GetComponentsInChildren<Light>())
            {
                l.enabled = false;
            }
        }
        foreach (GameObject g in goLandingMeshesOff)
        {
            MeshHelper.ShowMesh(g.transform);
        }
	}
	
	/// <summary>
	/// Gives the main wheels a radius of 0.5 and a suspension distance of 0.5, and the auxiliary
	/// wheels 0.3 and 0.2. Deployed-gear lights are turned on except at quality level 0.
	/// </summary>
	public virtual void ShowLandingGears()
	{ 
		LandingGearVisible = true; 
		wheelFront.radius = 0.5f;
		wheelFront.suspensionDistance = 0.5f;
		wheelLeft.radius = 0.5f;
		wheelLeft.suspensionDistance = 0.5f;
		wheelRight.radius = 0.5f;
		wheelRight.suspensionDistance = 0.5f;
		wheelBack.radius = 0.5f;
		wheelBack.suspensionDistance = 0.5f;
		
		// Reassigning the cached normal springs here drops any stiffer Carrier springs that
		// HookEnabled applied.
		wheelFront.suspensionSpring = wheelFrontSpring;
		wheelLeft.suspensionSpring = wheelLeftSpring;
		wheelRight.suspensionSpring = wheelRightSpring;
		wheelBack.suspensionSpring = wheelBackSpring;
		
		foreach (GameObject go in goWheelAux)
		{
			go.GetComponent<WheelCollider>().radius = 0.3f;
			go.GetComponent<WheelCollider>().suspensionDistance = 0.2f;
		}
        foreach (GameObject g in goLandingMeshesOn)
        {
            g.SetActive(true);
            MeshHelper.ShowMesh(g.transform);
            foreach (Light l in g.GetComponentsInChildren<Light>())
            {
                if (QualitySettings.GetQualityLevel() == 0) l.enabled = false;
                else l.enabled = true;
            }
        }
        foreach (GameObject g in goLandingMeshesOff)
        {
            MeshHelper.HideMesh(g.transform);
        }
    }
    #endregion
    
    #region Collisione
    
    [HideInInspector]
    public Vector3 collisionPosition;
    [HideInInspector]
    public Vector3 collisionRotation;
	[HideInInspector]
	public Vector3 collisionVelocity;
	[HideInInspector]
	public string collisionName;

	/// <summary>
	/// Records the crash pose and speed, then tears the aircraft down. Outside replay it resets the
	/// level UI and camera views. It disables the wheels, removes any FixedJoint and stops the
	/// running sounds, then swaps the intact model for the destroyed one. The destroyed pieces take
	/// over the motion and the main body is frozen. The method ends by setting Stato to ESPLOSO and
	/// stamping EsplosoTime.
	/// </summary>
	public virtual void Collisione(string colliderName)
	{
		// The snapshot is taken before anything is changed, so it holds the state at the moment of
		// impact.
		collisionPosition = transform.localPosition;
		collisionRotation = transform.localEulerAngles;
		collisionVelocity = Velocity;
		collisionName = colliderName;
		
		
		// transform.Find looks only at direct children by name, so a child called
		// "Colliders_Physic" must exist or this line throws.
		transform.Find("Colliders_Physic").gameObject.SetActive(false);
		
		Debug.Log ("Collisione con:" + colliderName);
		CollisionName = colliderName;
		
		
		
		if (!Master.Replay) {
			Level.ActiveLevel.HideButtons();
			Level.ActiveLevel.CurrentPanelIndex = 0;
			Level.ActiveLevel.ControlPanels[0].SetActive(false);
			Level.ActiveLevel.SetView(0);
			Level.ActiveLevel.InnerCockpitCamera.SetActive(false);
			Level.ActiveLevel.ActiveCockpit(false);
			Level.ActiveLevel.endtimeLeft = 8.0f;
		}
		wheelBackScript.SetActive(false);
		wheelRightScript.SetActive(false);
		wheelLeftScript.SetActive(false);
		wheelFrontScript.SetActive(false);
		// Any FixedJoint on the aircraft is destroyed so nothing holds the body or its pieces in
		// place after the crash.
		FixedJoint j = gameObject.GetComponent<FixedJoint>();
		if (j != null)
		{
			Destroy(j);
		}
		goAudioTurbina.GetComponent<AudioSource>().Stop();
		goAudioGear.GetComponent<AudioSource>().Stop();
		goAudioAlarm.GetComponent<AudioSource>().Stop();
		goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
		goAudioFlap_End.GetComponent<AudioSource>().Stop();
		goAudioFlap_Start.GetComponent<AudioSource>().Stop();
		fuelManager.fuelMoveAudio.Stop();
		Stallo = false;
		RigidBody.drag = 0.8f;
		RigidBody.angularDrag = 0.5f;
		goModelDestroyed.SetActive(true);
		goModel.SetActive(false);
		Level.ActiveLevel.Shadow.SetActive(false);
		if (goBurnDx != null)
		{
			goBurnDx.SetActive(false);
		}
		if (goBurnSx != null)
		{
			goBurnSx.SetActive(false);
		}
		wingDxTrailRenderer.enabled = false;
		wingSxTrailRenderer.enabled = false;
		goAudioCrash.GetComponent<AudioSource>().Play();
		Vector3 impactVelocity = this.Velocity;
		Debug.Log ("!!!!!!Impact Velocity = " + impactVelocity.magnitude + " - " + transform.localPosition + " - " + transform.localEulerAngles);
		Transform t = crashLookTarget.transform;
		Level.ActiveLevel.CameraGroup.GetComponentInChildren<CameraSmooth>().Target = t;
		Level.ActiveLevel.CameraGroup.GetComponentInChildren<RotateAR2>().target = t;
		// Each destroyed piece is put to sleep, given the impact velocity and lower drag, and
		// woken at the end of the loop. For "Engine" hits, an explosion force of 10000 with radius
		// 1000 is applied from a random point 10 to 89 units up and -90 to 89 units sideways,
		// since integer Random.Range excludes its maximum.
		foreach (Rigidbody rb in goModelDestroyed.transform.GetComponentsInChildren<Rigidbody>())
		{
			rb.Sleep();
			rb.velocity = impactVelocity;
			rb.drag = 0.1f;
			rb.angularDrag = 0.05f;
			if (colliderName.Equals("Engine"))
			{
				rb.AddExplosionForce(10000.0f,transform.position + Vector3.up * UnityEngine.Random.Range(10, 90) + Vector3.right * (float)UnityEngine.Random.Range(-90, 90), 1000f);
				if ((bool)rb.GetComponent<ParticleSystem>()) {
					rb.GetComponent<ParticleSystem>().Play();
				}
				if (rb.GetComponent<AudioSource>()) {
					rb.GetComponent<AudioSource>().Play();
				}
			}
			// For "fuococabina" hits, only the piece named "fuso01_ok" is blown apart and pushed
			// 50 units per second along its own forward axis.
			if (colliderName.Equals("fuococabina"))
			{
				
				if (rb.gameObject.name.Equals("fuso01_ok"))
				{
					rb.AddExplosionForce(10000.0f,transform.position + Vector3.up * UnityEngine.Random.Range(10, 90) + Vector3.right * (float)UnityEngine.Random.Range(-90, 90), 1000f);
					rb.velocity += rb.transform.forward * 50;
					if (rb.GetComponent<ParticleSystem>()) {
						rb.GetComponent<ParticleSystem>().Play();
					}
					if (rb.GetComponent<AudioSource>()) {
						rb.GetComponent<AudioSource>().Play();
					}
				}
			}
			rb.WakeUp();
		}
		// The intact body is made kinematic and put to sleep, so from here on only the destroyed
		// pieces move.
		RigidBody.isKinematic = true;
		RigidBody.Sleep();
		
		// Engine crashes keep the smoothing follow camera, while other crashes switch to the
		// orbiting RotateAR2 camera; replays leave the camera alone.
		if (!colliderName.Equals("Engine") && !Master.Replay)
		{
			Level.ActiveLevel.CameraGroup.GetComponentInChildren<RotateAR2>().enabled = true;
			Level.ActiveLevel.CameraGroup.GetComponentInChildren<CameraSmooth>().enabled = false;
		}

        if (CollisionName == "Ocean")
        {
            // The splash is placed at y = 0 directly below the crash point.
            goSplash.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            goSplash.GetComponent<ParticleEmitter>().emit = true;
            CollisionDescription += Localization.Get("collision_ocean");
        }
        Stato = eAereoState.ESPLOSO;
		EsplosoTime = Time.time;
	}
	
    #endregion
	
	/// <summary>
	/// Copies the four arguments to the engines by index as requested power; with fewer engines the
	/// extra arguments are ignored.
	/// </summary>
	public void setPotenza (float engine1,float engine2,float engine3,float engine4)
	{
		float [] RpmsRequest = new float []{engine1,engine2,engine3,engine4};
		for (int i = 0; i < goEngineManager.engines.Length; i++)
		{
			goEngineManager [i].requestPower = RpmsRequest [i];
		}
	}
	
	/// <summary>
	/// Maps the flap angle to a detent and overwrites StallSpeed, CoefficienteAerodinamica and
	/// CoefficientePortanzaFlap. The bands are: below 5 gives index 0, 5 up to 12.5 gives 1, 12.5
	/// up to 20 gives 2, 20 up to 32.5 gives 3, and above 32.5 gives 4. Example: 15 gives index 2
	/// with StallSpeed 71, coefficient 120 and flap lift 0.1. The inspector values of these fields
	/// are replaced on every call.
	/// </summary>
	public virtual void SetFlaps(float Value)
	{
		Flaps = Value;
		if (Value < 5.0f) {		
			targetFlapsPositionIndex = 0;
			StallSpeed = 75.0f;
			CoefficienteAerodinamica = 95f;
			CoefficientePortanzaFlap = 0;
		}
		else if (Value >= 5.0f && Value < 12.5f) {
			targetFlapsPositionIndex = 1;
			StallSpeed = 73f;
			CoefficienteAerodinamica = 100;
			CoefficientePortanzaFlap = 0;
		}
		else if (Value >= 12.5f && Value < 20.0f) {
			targetFlapsPositionIndex = 2;
			StallSpeed = 71f;
			CoefficienteAerodinamica = 120;
			CoefficientePortanzaFlap = 0.1f;
		}
		else if (Value >= 20.0f && Value < 32.5f) {
			targetFlapsPositionIndex = 3;
			StallSpeed = 69f;
			CoefficienteAerodinamica = 140;
			CoefficientePortanzaFlap = 0.15f;
		}
		else if (Value > 32.5f) {
			targetFlapsPositionIndex = 4;
			StallSpeed = 67f;
			CoefficienteAerodinamica = 160;
			CoefficientePortanzaFlap = 0.2f;
		}
	}
	
	/// <summary>
	/// The right wing turns by -WingsAngle and the left by +WingsAngle about Y, so they fold
	/// symmetrically; a missing wing object is skipped.
	/// </summary>
	public virtual void SetWings(float Value)
	{
		WingsAngle = Value;
		if (goWingDx != null)
		{
			goWingDx.transform.localEulerAngles = new Vector3(goWingDx.transform.localEulerAngles.x, -WingsAngle, goWingDx.transform.localEulerAngles.z);
		}
		if (goWingSx != null)
		{
			goWingSx.transform.localEulerAngles = new Vector3(goWingSx.transform.localEulerAngles.x, WingsAngle, goWingSx.transform.localEulerAngles.z);
		}	
	}
	
	public void SetLandingGearDown() {
		string gear_f = "gear_f";
		string gear_r = "gear_r";
		string gear_l = "gear_l";
		string gear_c = "gear_c";
		if (damageManager.gear.isCurrentyDamaged) {
			if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right) {
				gear_r += "_broke";
			}
			if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left) {
				gear_l += "_broke";
			}
			if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front) {
				gear_f += "_broke";
			}
		}
		Debug.Log("SetLandingGearDown:" + gear_f + ", " + gear_r + ", " + gear_l + ", " + gear_c + ", ");
		ShowLandingGears();
		goAudioGear.GetComponent<AudioSource>().Play();
		goModel.GetComponent<Animation>()[gear_f].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[gear_f].clip.length);
		goModel.GetComponent<Animation>()[gear_c].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[gear_c].clip.length);
		goModel.GetComponent<Animation>()[gear_r].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[gear_r].clip.length);
		goModel.GetComponent<Animation>()[gear_l].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()[gear_l].clip.length);
		// "1 - 0" evaluates to 1, so playback starts at the clip's end.
		goModel.GetComponent<Animation>()[gear_f].normalizedTime = 1- 0;
		goModel.GetComponent<Animation>()[gear_f].speed = -1;
		goModel.GetComponent<Animation>().Blend(gear_f);	
		goModel.GetComponent<Animation>()[gear_c].normalizedTime = 1- 0;
		goModel.GetComponent<Animation>()[gear_c].speed = -1;
		goModel.GetComponent<Animation>().Blend(gear_c);
		goModel.GetComponent<Animation>()[gear_l].normalizedTime = 1- 0;
		goModel.GetComponent<Animation>()[gear_l].speed = -1;
		goModel.GetComponent<Animation>().Blend(gear_l);
		goModel.GetComponent<Animation>()[gear_r].normalizedTime = 1- 0;
		goModel.GetComponent<Animation>()[gear_r].speed = -1;
		goModel.GetComponent<Animation>().Blend(gear_r);
		LandingGearState = eGearState.TODOWN;
	    timeGearLeft = 9.0f;
	}
	
	/// <summary>
	/// Plays each gear clip forward from its extended start and marks TOUP with a 9-second timer.
	/// The colliders are not hidden here; HideLandingGears does that separately.
	/// </summary>
	public void SetLandingGearUp() {
		goAudioGear.GetComponent<AudioSource>().Play();
		goModel.GetComponent<Animation>()["gear_f"].clip.SampleAnimation(goModel, 0.0f);
		goModel.GetComponent<Animation>()["gear_f"].normalizedTime = 0;
		goModel.GetComponent<Animation>()["gear_f"].speed = 1;
		goModel.GetComponent<Animation>().Blend("gear_f");	
		
		goModel.GetComponent<Animation>()["gear_c"].clip.SampleAnimation(goModel, 0.0f);
		goModel.GetComponent<Animation>()["gear_c"].normalizedTime = 0;
		goModel.GetComponent<Animation>()["gear_c"].speed = 1;
		goModel.GetComponent<Animation>().Blend("gear_c");
		
		goModel.GetComponent<Animation>()["gear_l"].clip.SampleAnimation(goModel, 0.0f);
		goModel.GetComponent<Animation>()["gear_l"].normalizedTime = 0;
		goModel.GetComponent<Animation>()["gear_l"].speed = 1;
		goModel.GetComponent<Animation>().Blend("gear_l");
		
		goModel.GetComponent<Animation>()["gear_r"].clip.SampleAnimation(goModel, 0.0f);
		goModel.GetComponent<Animation>()["gear_r"].normalizedTime = 0;
		goModel.GetComponent<Animation>()["gear_r"].speed = 1;
		goModel.GetComponent<Animation>().Blend("gear_r");

		LandingGearState = eGearState.TOUP;
		timeGearLeft = 9.0f;
		// Raising the gear also retracts the hook through the property setter.
		HookEnabled = false;
	}
	
	/// <summary>
	/// Records the wing state only; nothing is animated here.
	/// </summary>
	public virtual void AnimWingsDown() {
		WingsState = eGearState.DOWN;
	}
	
	public virtual void AnimWingsUp() {
		WingsState = eGearState.UP;
	}
	
	/// <summary>
	/// The setter only acts when goHook exists. Enabling the hook swaps in the stiffer Carrier
	/// springs and tilts the hook to 50 degrees. Disabling it only returns the hook to 0 degrees
	/// and leaves the springs unchanged; ShowLandingGears restores the normal springs.
	/// </summary>
	public virtual bool HookEnabled
	{
		get
		{
			return hookEnabled;
		}
		set 
		{
			hookEnabled = value;
			if (goHook != null)
			{
				if (hookEnabled)
				{
					wheelFront.suspensionSpring = wheelFrontCarrierSpring;
					wheelLeft.suspensionSpring = wheelLeftCarrierSpring;
					wheelRight.suspensionSpring = wheelRightCarrierSpring;
					wheelBack.suspensionSpring = wheelBackCarrierSpring;
					goHook.transform.localEulerAngles = new Vector3(50.0f, goHook.transform.localEulerAngles.y, goHook.transform.localEulerAngles.z);
				} else 
				{
					goHook.transform.localEulerAngles = new Vector3(0.0f, goHook.transform.localEulerAngles.y, goHook.transform.localEulerAngles.z);
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Shows or hides every non-null refuel probe and enables or disables its collider when it has
	/// one. Each non-null entry needs a Renderer.
	/// </summary>
	public virtual bool RefuelEnabled
	{
		get
		{
			return refuelEnabled;
		}
		set 
		{
			refuelEnabled = value;
			foreach (GameObject refuel in goRefuels)
			{
				if (refuel != null)
				{
					refuel.GetComponent<Renderer>().enabled = refuelEnabled;
					if (refuel.GetComponent<Collider>() != null) {
						refuel.GetComponent<Collider>().enabled = refuelEnabled;
					}
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Virtual entry point that sets RefuelEnabled, so subclasses can add steps around it.
	/// </summary>
	public virtual void PrepareRefueling(bool enabled)
	{
		RefuelEnabled = enabled;
	}
	
	/// <summary>
	/// Does nothing in this class.
	/// </summary>
	public virtual void SetVertical(bool Vertical)
	{
	}
#endregion PublicMethod
#endregion Method
}
