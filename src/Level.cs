/*
 * Runs one flight level as a Unity component: it loads the aircraft, cockpit, cameras and weather,
 * places the aircraft, and drives the mission's ordered list of steps until the level is won or
 * lost. Awake builds the scene with time frozen. Setup helpers then position the aircraft from an
 * airport, an ILS transform or a takeoff tag. StartMission creates the control panels, enters step
 * 0 and switches the game to PLAYING, and from then on FixedUpdate advances the current step,
 * counts the end delay and checks failure conditions. Shared state lives on the static ActiveLevel
 * and on the Master and InputManager statics, and phase analytics are tracked in phaseLog as steps
 * change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System;
using Fabric.Answers;

/// <summary>
/// One instance drives the scene and publishes itself as ActiveLevel in Awake; most public members
/// assume Awake has already run, because they use ActiveAircraft, the cameras and the cockpit it
/// creates.
/// </summary>
public class Level : MonoBehaviour
{
	/// <summary>
	/// Ordered mission steps. SetStep indexes this list, and isStallInProgress can insert two extra
	/// steps into it while the level runs, so indexes taken earlier may shift.
	/// </summary>
	public List<LevelStep> Steps = new List<LevelStep>();
	/// <summary>
	/// Phase id given to both stall steps, so isStallInProgress can tell that one of them is
	/// current and phaseLog records them as a single phase.
	/// </summary>
	private const int PHASESTALLPROCEDURE = 989898;

	public float StartX = 0f;
	public float StartY = 0f;
	public float StartZ = 0f;
	public float StartRotationY = 0f; // assi aereo standard

	public float StartSpeed = 0f;
	public float StartPotenza = 0f;
	/// <summary>
	/// Passed to the aircraft's fuel manager in Awake as the left and right starting quantities.
	/// </summary>
	public float leftFuelStartQuantity = 0.1f;
	public float rightFuelStartQuantity = 0.1f;
	public Engine.EngineState StartEngineState;
	public float StartFlap = 0f;
	public eGearState StartCarrello;

	public string NextLevel = String.Empty;

	[HideInInspector]
	public float CameraPhoneHeight = 0.38f;
	[HideInInspector]
	public float CameraTabletHeight = 0.3134f;

	[HideInInspector]
	public float WindForce = 0f;
	public float WindWorldDirection = 0f; // WorldIsMoving to RIGHT
	[HideInInspector]
	public bool AutoFlaps = false;
	[HideInInspector]
	public bool Started = false;

	[HideInInspector]
	public string EndMessage = String.Empty;
	[HideInInspector]
	public List<String> AchievementsUnlocked = new List<String>();

	/// <summary>
	/// The single live level, set in Awake and read by other code through Level.ActiveLevel.
	/// </summary>
	[HideInInspector]
	public static Level ActiveLevel;
	[HideInInspector]
	public bool MapMode = false;

	[HideInInspector]
	public float TempAtSeaLevel = 30;

	[HideInInspector]
	public Aircraft ActiveAircraft;
	[HideInInspector]
	public bool Recording = false;

	[HideInInspector]
	public GameObject ActiveCarrier;
	[HideInInspector]
	public GameObject CameraGroup;

	[HideInInspector]
	public string DestroyedBy = String.Empty;
	[HideInInspector]
	public float MapZoom = 0.05f;

	[HideInInspector]
	public GameObject MainCamera;
	[HideInInspector]
	public Camera MainCameraComponent;
	[HideInInspector]
	public GameObject MainDetailCamera;
	[HideInInspector]
	public GameObject CockpitCamera;
	[HideInInspector]
	public Camera CockpitCameraComponent;
	[HideInInspector]
	public GameObject InnerCockpitCamera;
	[HideInInspector]
	public Camera InnerCockpitCameraComponent;
	[HideInInspector]
	public GameObject Shadow;
	public CyvavanWater Ocean;

	[HideInInspector]
	public GameObject AircraftLights;

	[HideInInspector]
	public float LevelTime = 0f;
	[HideInInspector]
	public float FlightTime = 0f;
	[HideInInspector]
	public int BestSavedTime;

	/// <summary>
	/// Null once NextStep has gone past the last step; FixedUpdate takes that as the cue to count
	/// down endtimeLeft and call Win.
	/// </summary>
	[HideInInspector]
	public LevelStep CurrentStep = null;
	[HideInInspector]
	public GameObject Gui;

	
	[HideInInspector]
	public List<GameObject> ReplayObjectList = new List<GameObject>();

	[HideInInspector]
	public int CurrentStepIndex;
	/// <summary>
	/// Index in the camera cycle: 0 is the external camera, 1 the cockpit, 2 the second cockpit
	/// view, and 3 and above select additionalCameras[CameraView - 3].
	/// </summary>
	[HideInInspector]
	public int CameraView = 0;
	/// <summary>
	/// View most recently applied by SetView; Win and GameOver read it to tell whether the cockpit
	/// view was active.
	/// </summary>
	protected int currentView = 0;

	[HideInInspector]
	public GameObject cockpit;

	[HideInInspector]
	public float StartLatitude = 45.3957f;
	[HideInInspector]
	public float StartLongitude = 10.8885f;

	[HideInInspector]
	public float MapStartLatitude = 45.3957f;
	[HideInInspector]
	public float MapStartLongitude = 10.8885f;

	/// <summary>
	/// Filled in Awake with every AircraftCamera under the aircraft; its count sets how far
	/// NextCameraView cycles.
	/// </summary>
	protected List<AircraftCamera> additionalCameras = new List<AircraftCamera>();

	/// <summary>
	/// If a derived level sets this to anything other than -1, InitMission uses it as the starting
	/// view in place of Master.CameraView.
	/// </summary>
	protected int startView = -1;

	[HideInInspector]
	public Transform MissionReferencePoint;
	/// <summary>
	/// Controls found by tutorials and steps. Panel controls are keyed "{panelIndex}_{objectName}",
	/// tutorials by their own name, plus "SwitchR" and "SwitchL". Dictionary.Add throws on a
	/// repeated key.
	/// </summary>
	public Dictionary<string, SingleControlManager> SingleControls = new Dictionary<string, SingleControlManager>();

	[HideInInspector]
	public Transform WeatherReferencePoint;
	/// <summary>
	/// Becomes true once LevelTime passes one second; until then OnApplicationPause does not open
	/// the pause menu.
	/// </summary>
	private bool loadingCompleted = false;

	[HideInInspector]
	public Rect cameraMapLcdRect = new Rect(0, 0, 0, 0);

	public static LevelCache levelCache;
	[HideInInspector]
	public List<RW_AdditionalLevelObject> worldAdditionalObjects = new List<RW_AdditionalLevelObject>();

	[HideInInspector]
	public GameObject[] ControlPanels;
	[HideInInspector]
	public SingleControlManager_Selector SwitchR;
	[HideInInspector]
	public SingleControlManager_Selector SwitchL;
	/// <summary>
	/// Index of the visible entry in ControlPanels; change it only through CurrentPanelIndex, which
	/// also swaps panel visibility and camera rects.
	/// </summary>
	private int currentPanelIndex;
	protected enum CameraRectMode { SimpleControl, Panel, FullScreen, Map, Pause };
	protected CameraRectMode cameraRectMode;

	[HideInInspector]
	public CameraTouch touchCamera;
	[HideInInspector]
	public CameraCockpitTouch cockpitTouch;

	/// <summary>
	/// Built lazily by isStallInProgress and reused for every stall in the level.
	/// </summary>
	private LevelStep_Stall stepStall;
	private LevelStep stepStallOk;

	/// <summary>
	/// Seconds between the last step finishing and Win being called.
	/// </summary>
	public float endtimeLeft = 3;

	private bool forceWin = false;
	private SingleControlManager genericInfoEvidence;

	public bool timerEnabled = false;
	public MissionTimer missionTimer;

	private int currentStepGroupID = -1;

	/// <summary>
	/// Optional names for phase ids, indexed by id; phaseDescription appends them to analytics
	/// labels when the list is long enough.
	/// </summary>
	protected List<string> phaseDescriptions = new List<string>();
	/// <summary>
	/// Maps each phase id seen so far to 0 while it is open and 1 once an end or fail event has
	/// been logged, so each phase is reported at most once.
	/// </summary>
	private Dictionary<int, int> phaseLog = new Dictionary<int, int>();

	/// <summary>
	/// Set from outside; while the aircraft is in the ESPLOSO state, FixedUpdate waits for it
	/// before calling GameOver.
	/// </summary>
	public bool skipPressed = false;

	/// <summary>
	/// When the app resumes during a replay, time is frozen. When it resumes in normal play, the
	/// pause menu is opened instead, but only after loading has finished and only if the game was
	/// not already paused.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (Master.Replay)
		{
			// The replay check runs before the pause flag is looked at, so replays never reach the
			// pause menu from here.
			if (Time.timeScale == 1f)
				Time.timeScale = 0f;
		}
		else if (!Master.Paused && loadingCompleted && !pause)
		{
			Debug.Log("Application Pause");
			InputManager.ActiveInputManager.SetPaused();
		}
	}

	/// <summary>
	/// Freezes time and silences audio, switches the cameras to the full-screen pause rect, and
	/// shows the Pause view with its banner.
	/// </summary>
	public virtual void SetPaused()
	{
		Master.Paused = true;
		Time.timeScale = 0f;
		AudioListener.pause = true;

		setCameraRect(true);

		MenuMaster.instance.LoadViewImmediate("Pause");
		iAD.LoadBannerIfNeeded("banner_game_pause");
	}

	/// <summary>
	/// Like SetPaused, but it keeps audio running and the normal in-game camera rect while the
	/// StartDelayed view is shown.
	/// </summary>
	public virtual void SetStartDelayed()
	{
		setCameraRect(false);
		Master.Paused = true;
		Time.timeScale = 0f;
		AudioListener.pause = false;
		MenuMaster.instance.LoadViewImmediate("StartDelayed");
	}

	/// <summary>
	/// Reverses SetPaused: it hides the banner, restores time and audio, goes back to the panel's
	/// camera rect and loads the InGame view.
	/// </summary>
	public virtual void SetResumed() // RESify
	{
		iAD.HideBannerIfNeeded();

		AudioListener.pause = false;
		Master.Paused = false;
		Time.timeScale = 1f;

		setCameraRect(false);

		MenuMaster.instance.LoadView("InGame");
	}

	/// <summary>
	/// True only when the current play box is the free flight simulator.
	/// </summary>
	public virtual bool CanAutoPilot()
	{
		return Master.currentPlayBox.playBoxType == PlayBox.PlayBoxType.FlightSimulator;
	}


	public virtual string AircraftModel {
		get {
			return Master.Aircraft;
		}
	}

	// ** Setting Wind Function ***
	public void UpdateWindSetting(float Wind, float Direction)
	{
		Debug.Log(string.Format("UpdateWindSetting(float {0}, float {1})", Wind, Direction));
		// Wind : 0.. 20
		// note with 20 I do crash !!!

		WindForce = Wind;
		WindWorldDirection = Direction;

		// Turns the heading in degrees into a horizontal vector scaled by force. For example, Wind
		// 10 with Direction 90 gives (10, 0, 0), and Direction 0 gives (0, 0, 10).
		ActiveAircraft.wind = new Vector3(Mathf.Sin(WindWorldDirection * Mathf.Deg2Rad) * WindForce, 0.0f, Mathf.Cos(WindWorldDirection * Mathf.Deg2Rad) * WindForce);
		// Gust length grows with wind force. At Wind 12 it is 0.5 + 2 = 2.5.
		ActiveAircraft.rafficaDuration = 0.5f + (WindForce / 6);
		// Gust strength is a random base from 0.01 to 0.02 plus force / 200. At Wind 10 it lands
		// between 0.06 and 0.07.
		ActiveAircraft.rafficaStrength = UnityEngine.Random.Range(0.01f, 0.02f) + (WindForce / 200);
	}

	/// <summary>
	/// Loads the play box's weather set, then adds one burst of cloud particles scaled by cloud
	/// density, but only at higher quality levels and when the cloud system is present in the
	/// scene.
	/// </summary>
	protected virtual void LoadWeatherSet()
	{		
		Debug.Log("Current Weather:" + RW_WeatherSet.instance);
		
		//the mission specifies a different WeatherSet ?
		RW_WeatherSet.instance.LoadWeather(Master.currentPlayBox.weather, true);
		
		// other cloud set ?
		if ((QualitySet.GlobalLevel>1) && (GameObject.Find("CloudsSystem/Clouds1") != null))
		{
		 	// Only Clouds1 is checked for existence, so the cloud system must contain both Clouds1
		 	// and Clouds2.
		 	ParticleSystem Clouds = GameObject.Find("CloudsSystem/Clouds1").GetComponent<ParticleSystem>();
		 	ParticleSystem Clouds2 = GameObject.Find("CloudsSystem/Clouds2").GetComponent<ParticleSystem>();
			if (QualitySet.MaterialsLevel>0)
		 	{
		 		// FloorToInt rounds the count down. A cloudDensity of 0.5 emits 15 particles here
		 		// and 10 below.
		 		Clouds.Emit(Mathf.FloorToInt(30*RW_WeatherSet.instance.cloudDensity));
		 		Clouds2.Emit(Mathf.FloorToInt(20*RW_WeatherSet.instance.cloudDensity));
			}
		}
	}

	/// <summary>
	/// Ignored unless the game is playing, not in replay and not paused.
	/// </summary>
	public void NextCameraView()
	{
		if ((Master.GameState == eGameState.PLAYING) && !Master.Replay && !Master.Paused)
		{
			// Cycles 0, 1, 2, then one value per additional camera, then back to 0. With two
			// additional cameras the sequence is 0, 1, 2, 3, 4, 0.
			if (CameraView == (additionalCameras.Count + 2))
				CameraView = 0;
			else
				CameraView++;

			// Master.CameraView only records whether the cockpit view is active, which is what
			// ActiveCockpit tests.
			if (CameraView == 1)
				Master.CameraView = 1;
			else
				Master.CameraView = 0;

			SetView(CameraView);
			ActiveCockpit(true);		
		}
	}

	/// <summary>
	/// Builds the level with the game in INTRO and time stopped at the end, so nothing moves until
	/// StartMission. It must run before any other member is used, because it creates
	/// ActiveAircraft, the cockpit, the shadow and all camera references.
	/// </summary>
	protected virtual void Awake()
	{
		Master.Paused = true;
		Master.LastUserStat = Master.getUserStat();

		Master.GameState = eGameState.INTRO;

		// Unloads unused assets before the aircraft and cockpit prefabs are loaded.
		Resources.UnloadUnusedAssets();
		
		ActiveLevel = this;
		// Other scene objects looked up here by name (LevelCache, GUI, MainCamera, CameraGroup,
		// CockpitCamera, innercockpitcamera, the SkyDome light) must exist in the scene, because
		// their results are used without null checks.
		levelCache = GameObject.Find("LevelCache").GetComponent<LevelCache>();
		
		if (GameObject.Find("Manager") == null)
		{
			Instantiate(Resources.Load("Menu/Manager"));
		}

		InputManager.ActiveInputManager.ScreenSleepNever();
		LoadWeatherSet();
		// Derives sea-level temperature from the starting latitude as set at this point. At the
		// default 45.3957 it gives 30 - 15.89 = about 14.1.
		TempAtSeaLevel = 30 - Mathf.Abs(StartLatitude * 0.35f);

		iAD.HideBannerIfNeeded();

		Gui = GameObject.Find("GUI");

		MainCamera = GameObject.Find("MainCamera");
		MainCameraComponent = MainCamera.GetComponent<Camera>();
		
		// The detail camera is the main camera's first child.
		MainDetailCamera = MainCamera.transform.GetChild(0).gameObject;

		// With MultiCamera, the main camera's near plane moves out to 110, its child detail camera
		// stays on and owns the flare layer, and the sky light casts hard pixel shadows. Otherwise
		// a single camera covers from a near plane of 1 with the detail camera switched off and
		// sky shadows disabled.
		if (Master.MultiCamera)
		{
			((Behaviour)MainCameraComponent.GetComponent("FlareLayer")).enabled = false;
			((Behaviour)MainDetailCamera.GetComponent<Camera>().GetComponent("FlareLayer")).enabled = true;
			MainCamera.GetComponent<ShadowsQualityCamera>().value = 2000;
			MainDetailCamera.GetComponent<ShadowsQualityCamera>().value = 120;
			var SkyDomeLight = GameObject.Find("/Terrains/SkyDome/Light").GetComponent<Light>();
			SkyDomeLight.shadows = LightShadows.Hard;
			SkyDomeLight.renderMode = LightRenderMode.ForcePixel;
			MainCameraComponent.nearClipPlane = 110f;
		}
		else
		{
			MainCameraComponent.nearClipPlane = 1.0f;
			MainDetailCamera.SetActive(false);
			MainCamera.GetComponent<ShadowsQualityCamera>().value = 120;
			Light SkyDomeLight = GameObject.Find("/Terrains/SkyDome/Light").GetComponent<Light>();
			SkyDomeLight.shadows = LightShadows.None;
			SkyDomeLight.renderMode = LightRenderMode.ForceVertex;
			((Behaviour)MainCameraComponent.GetComponent("FlareLayer")).enabled = true;
			((Behaviour)MainDetailCamera.GetComponent<Camera>().GetComponent("FlareLayer")).enabled = false;
		}
	
		// LOAD ----------------------------------------------------------
		AircraftsData.AircraftData aircraftData = AircraftsData.Aircraft[AircraftModel];
		// Picks the asset variant only for HD-capable aircraft; other aircraft load with no
		// suffix. HIGH quality gives "_HD", except when both the bundle and ads flags are set,
		// which drops it to "_SD"; SD quality gives "_SD" and any other level gives "_LOW".
		string levelSuffix = String.Empty;
		if (aircraftData.isHD)
		{
			if (QualitySet.AircraftLevel == QualitySet.QualityLevel.HIGH)
			{
				levelSuffix = "_HD";
				if (Master.hasAssetBundle && Master.Ads) // aumento memoria disponibile se c'e' la pubblicita' !
				{
					levelSuffix = "_SD"; // ALMENO SU STAR GOLD HD CRASHO ! QUESTO PASSA MEMORIA EXTRA NECESSARIA
				}
			}
			else if (QualitySet.AircraftLevel == QualitySet.QualityLevel.SD)
				levelSuffix = "_SD";
			else
				levelSuffix = "_LOW";
		}

		Debug.Log("Load aircraft:" + string.Format("{0}_Aircraft{1}", AircraftModel, levelSuffix));
		// The aircraft and cockpit use the same suffix, so both names must exist in the
		// "aircrafts" resources or bundle for every quality level an HD aircraft can run at.
		GameObject aircraftPrefab = (GameObject)Instantiate(BundleCache.LoadFromResourcesOrBundle("aircrafts", string.Format("{0}_Aircraft{1}", AircraftModel, levelSuffix), "scene6resources"));

		aircraftPrefab.transform.parent = null;
		aircraftPrefab.SetActive(true);
		ActiveAircraft = aircraftPrefab.GetComponent<Aircraft>();

		// Wind needs ActiveAircraft, so it is applied only after the aircraft has been
		// instantiated.
		UpdateWindSetting(Master.currentPlayBox.weather.Wind, Master.currentPlayBox.weather.WindDirection);
		ActiveAircraft.fuelManager.SetInitialQuantity(leftFuelStartQuantity, rightFuelStartQuantity);
		ActiveAircraft.weatherManager.initFromWheaterTemplate(Master.currentPlayBox.weather.WeatherTemplate);

		foreach (var X in ActiveAircraft.GetComponentsInChildren<AircraftCamera>())
		{
			additionalCameras.Add(X);
		}

		Shadow = levelCache.GetInstance(string.Format("Shadow{0}", AircraftModel), string.Format("aircrafts/{0}_Shadow", AircraftModel));
		Shadow.SetActive(true);

		cockpit = (GameObject)Instantiate(BundleCache.LoadFromResourcesOrBundle("aircrafts", string.Format("{0}_Cockpit{1}", AircraftModel, levelSuffix), "scene6resources"));
		cockpit.SetActive(true);
		cockpit.transform.parent = Gui.transform;

		InnerCockpitCamera = GameObject.Find("innercockpitcamera");
		InnerCockpitCameraComponent = InnerCockpitCamera.GetComponent<Camera>();

		cockpitTouch = InnerCockpitCamera.GetComponent<CameraCockpitTouch>();

		// The instrument panel is created 300 units to the left of the origin and parented beside
		// the cockpit under the GUI.
		GameObject instrumentPanel = levelCache.GetInstance(string.Format("CockpitInstrument{0}", AircraftModel), string.Format("aircrafts/{0}_CockpitInstrument", AircraftModel), -Vector3.right * 300f, Quaternion.identity);
		instrumentPanel.transform.parent = cockpit.transform.parent;
		instrumentPanel.SetActive(true);

		// Camera Group (Aereo / Camera / CameraOrbit)
		CameraGroup = GameObject.Find("CameraGroup");
		// The follow camera targets the aircraft and takes its distance and height from the
		// aircraft's own settings.
		CameraGroup.GetComponentInChildren<CameraSmooth>().Target = ActiveAircraft.transform;
		CameraGroup.GetComponentInChildren<CameraSmooth>().distance = ActiveAircraft.CameraDistance;
		CameraGroup.GetComponentInChildren<CameraSmooth>().height = ActiveAircraft.CameraHeight;

		touchCamera = CameraGroup.GetComponent<CameraTouch>();

		CockpitCamera = GameObject.Find("CockpitCamera");
		CockpitCameraComponent = CockpitCamera.GetComponent<Camera>();

		// Aspetta impostazioni giroscopio:
		// ATTENZIONE ! La Y e' la inclinazione sulla base di 55 gradi (assetta che non lo faccia mai cadere)
		// la X Ë da 90..+90 e va' solo usata per stabilizzare la vista cockpit !!

		InputManager.ActiveInputManager.OffsetPitch = PlayerPrefs.GetFloat("OffsetPitch", -55f);

		// Gli passo la posizione di partenza, se posso eseguo la fase di Setup dell'aereo per il decollo:
		ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
		// Only the yaw is set here; setup helpers called later may overwrite both the position and
		// the heading.
		ActiveAircraft.transform.eulerAngles = new Vector3(0, StartRotationY, 0);

		ActiveAircraft.Velocita = StartSpeed;

		ActiveAircraft.Stato = eAereoState.INVOLO;
		ActiveAircraft.LandingGearState = StartCarrello;

		// The starting gear, power, engine state and flap values are passed to the input GUI so
		// the controls match the aircraft.
		InputManager.ActiveInputManager.InitializeInputGUI((int)StartCarrello, StartPotenza, StartEngineState, StartFlap);

		// default sempre con camera esterna !

		SetView(0);

		// Time stays frozen until StartMission sets the time scale back to 1.
		Time.timeScale = 0.0f;

		RW_WorldManager.instance.LoadWorld(StartLatitude, StartLongitude);
	}

	/// <summary>
	/// Returns the runway marker of the named airport: the child RW_ILS with the lowest
	/// runwayOrder. The airport must exist and contain at least one RW_ILS.
	/// </summary>
	public GameObject getTakeOffTag(string airportName)
	{
		GameObject airport = GameObject.Find(airportName);
		if (airport == null){
			Debug.Log("Airport " + airportName + " not found!");
		}
		RW_ILS[] ilsArray = airport.GetComponentsInChildren<RW_ILS>();
		return ilsArray.OrderBy(a => a.runwayOrder).ToArray()[0].gameObject;
	}

	/// <summary>
	/// Creates a mission reference point linked to the airport's ILS (reversed if asked),
	/// optionally attaches the tutorial flight-path object to it, and makes the airport the mission
	/// and custom navigation target. Both MissionReferencePoint and WeatherReferencePoint are set
	/// to a second reference point created with zero offsets.
	/// </summary>
	public UnityEngine.Transform InstantiateNavigationManager(RW_Airport airport, bool reverse, bool showFlightPath)
	{
		UnityEngine.Transform missionReference = RW_ReferencePoint.CreateLinkedToILS(airport.Ident, reverse, "MissionReference");
		if (showFlightPath)
		{
			GameObject navigationManager = (GameObject)Instantiate(UnityEngine.Resources.Load("Scene/NavigationManagerTutorial"));
			navigationManager.transform.parent = missionReference;
			navigationManager.transform.localPosition = Vector3.zero;
			navigationManager.transform.localEulerAngles = Vector3.zero;
		}

		WeatherReferencePoint = MissionReferencePoint = RW_ReferencePoint.CreateLinkedToILS(airport.Ident, reverse, Vector3.zero, Vector3.zero, "WeatherReference");

		// The second argument picks the runway end, 1 when reversed and 0 otherwise.
		StateManager.ActiveStateManager.MissionTarget = StateManager.ActiveStateManager.CustomTarget =  new RW_NavigationTarget(airport.Ident, (reverse == true ? 1 : 0));
		RW_NavigationManager.instance.SetTarget(StateManager.ActiveStateManager.MissionTarget);
		StateManager.ActiveStateManager.missionTargetSelected = true;
		return missionReference;
	}

	/// <summary>
	/// Places the aircraft relative to an ILS at a bearing of positionAngle from the ILS's forward
	/// direction. It starts either flying at the given altitude and StartSpeed, or resting on
	/// terrain found by a downward raycast.
	/// </summary>
	public void setChallengerPosition(Transform ILS, ChallengerRelativePosition position)
	{
		// For example, positionAngle 90 turns ILS.forward 90 degrees about the vertical axis
		// before it is scaled by distance.
		Vector3 air_position_direction = Quaternion.AngleAxis(position.positionAngle, Vector3.up) * (ILS.forward);
		if (position.startFling)
		{
			ActiveAircraft.SetPosition(ILS.position + (air_position_direction * position.distance) + (Vector3.up * position.altitude));
			// Heading is directionAngle added to the ILS yaw plus 180, so a directionAngle of 0
			// faces back against the ILS direction.
			ActiveAircraft.transform.eulerAngles = Vector3.up * (position.directionAngle + ILS.eulerAngles.y + 180);
			ActiveAircraft.GetComponent<Rigidbody>().velocity = ActiveAircraft.transform.forward * StartSpeed;
			
		}
		else
		{
			Vector3 new_position = ILS.position + (air_position_direction * position.distance);
			StartX = new_position.x;
			StartZ = new_position.z;
			// Used as the height when the raycast below hits nothing.
			StartY = 9000;

			Ray ray = new Ray(new Vector3(StartX, 20000, StartZ), Vector3.down);
			RaycastHit System_RaycastHit;
			// The raycast tests only layer 15, starting at 20000 and reaching down 25000, so any
			// ground collider on that layer between +20000 and -5000 is found.
			int layerMask = (1 << 15);

			if (Physics.Raycast(ray, out System_RaycastHit, 25000.0f, layerMask))
			{
				Debug.Log("Positioning aircraft over " + System_RaycastHit.collider.gameObject.name, System_RaycastHit.collider.gameObject);
				// The aircraft rests HeightFromTerrainAtStart above the hit point.
				StartY = System_RaycastHit.point.y + ActiveAircraft.HeightFromTerrainAtStart;
			}

			ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
			ActiveAircraft.transform.eulerAngles = Vector3.up * (position.directionAngle + ILS.eulerAngles.y + 180);
		}
	}

	// SETUP ALTERNATIVI

	public void setForFly()
	{
		// With no ILS, the aircraft is placed at the start latitude and longitude.
		setForFly(null, 8000);
	}


	public void setForFly(Transform ILS, float distanceFromILS)
	{
		setForFly(ILS, distanceFromILS, false, 0, -1.0f);
	}

	public void setForFly(Transform ILS, float distanceFromILS, bool inverseDirection)
	{
		setForFly(ILS, distanceFromILS, inverseDirection, 0, -1.0f);
	}

	public void setForFly(Transform ILS, float distanceFromILS, bool inverseDirection, float altitude)
	{
		setForFly(ILS, distanceFromILS, inverseDirection, altitude, -1.0f);
	}

	/// <summary>
	/// A direction of -1 means no extra heading offset. When inverseDirection is false, 180 is
	/// added, so an aircraft placed distanceFromILS along ILS.forward faces back toward the ILS
	/// point.
	/// </summary>
	public void setForFly(Transform ILS, float distanceFromILS, bool inverseDirection, float altitude, float direction)
	{
		// Without an ILS, only X and Z come from the coordinates; StartY, the heading and the
		// velocity are left as they are.
		if (ILS == null)
		{
			Vector3 new_position = RW_WorldManager.instance.WorldPositionFromCoords(StartLatitude, StartLongitude);
			StartX = new_position.x;
			StartZ = new_position.z;
			ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
		}
		else
		{
			ActiveAircraft.SetPosition(ILS.position + (ILS.forward * distanceFromILS) + (Vector3.up * altitude));
			if (direction == -1.0f)
			{
				ActiveAircraft.transform.eulerAngles = Vector3.up * (ILS.eulerAngles.y + ((inverseDirection) ? 0 : 180));
			}
			else
			{
				ActiveAircraft.transform.eulerAngles = Vector3.up * (direction + ILS.eulerAngles.y + ((inverseDirection) ? 0 : 180));
			}
			// Gives an aircraft placed in the air an initial speed of StartSpeed along its new
			// heading.
			ActiveAircraft.GetComponent<Rigidbody>().velocity = ActiveAircraft.transform.forward * StartSpeed;
		}
	}
	
	/// <summary>
	/// Puts the aircraft on the ground at the airport's first takeoff marker and copies the
	/// marker's full rotation.
	/// </summary>
	public void setOverTakeoffTag(string airportName)
	{
		GameObject floatOverAsphalt = getTakeOffTag(airportName);
		Vector3 new_position = floatOverAsphalt.transform.position;
		StartX = new_position.x;
		StartZ = new_position.z;
		StartY = 3000;

		// Works like setChallengerPosition's raycast but from 15000 over 20000 units, with 3000 as
		// the fallback height.
		Ray ray = new Ray(new Vector3(StartX, 15000, StartZ), Vector3.down);
		RaycastHit System_RaycastHit;
		int layerMask = (1 << 15);

		if (Physics.Raycast(ray, out System_RaycastHit, 20000.0f, layerMask))
		{
			Debug.Log("Positioning aircraft over " + System_RaycastHit.collider.gameObject.name, System_RaycastHit.collider.gameObject);
			StartY = System_RaycastHit.point.y + ActiveAircraft.HeightFromTerrainAtStart;
		}

		ActiveAircraft.SetPosition(new Vector3(StartX, StartY, StartZ));
		ActiveAircraft.transform.eulerAngles = floatOverAsphalt.transform.eulerAngles;
	}

	/// <summary>
	/// Finds the airport by exact ident and sets the map and start coordinates from it, along with
	/// the start heading. It does not move the aircraft; a setup helper must do that afterwards.
	/// </summary>
	public RW_Airport SetupForAirport(string scenarioName, string ident)
	{
		return SetupForAirport(scenarioName, ident, 0, null);
	}

	public RW_Airport SetupForAirport(string scenarioName, string ident, float startAngle, string startFrom)
	{
	// Load Airports:
		RW_Airport airport = RW_Main.LoadAirports().FirstOrDefault(a => a.Ident.Equals(ident));
		if (airport == null) Debug.LogError("Aeroporto " + ident + " non trovato!");

		MapStartLatitude = airport.Latitude;
		MapStartLongitude = airport.Longitude;

		if (startFrom == null)
		{
			StartLatitude = airport.Latitude;
			StartLongitude = airport.Longitude;
		}
		else
		{
			// startFrom must be "latitude,longitude" written with invariant-culture decimals. For
			// example, "45.39,10.88" gives 45.39 and 10.88.
			var startPoint = startFrom.Split(',');
			StartLatitude = Single.Parse(startPoint[0], CultureInfo.InvariantCulture);
			StartLongitude = Single.Parse(startPoint[1], CultureInfo.InvariantCulture);
		}

		StartRotationY = startAngle;

		return airport;
	}

	/// <summary>
	/// Final step of StartMission: it turns fog on, places the camera group 50 units above the
	/// aircraft and eases it in, applies the starting view and switches the game state to PLAYING,
	/// which lets FixedUpdate begin driving steps.
	/// </summary>
	public virtual void InitMission()
	{
		RenderSettings.fog = true;
		CameraGroup.transform.position = ActiveAircraft.transform.position + ActiveAircraft.transform.up * 50f;
		CameraGroup.transform.rotation = ActiveAircraft.transform.rotation;
		CameraGroup.GetComponent<CameraSmooth>().enabled = true;
		CameraGroup.GetComponent<CameraSmooth>().SmoothIn();

		if (startView != -1)
			Master.CameraView = startView;

		SetView(Master.CameraView);
		CameraView = Master.CameraView;

		ActiveCockpit(true);

		Master.GameState = eGameState.PLAYING;
		InputManager.ActiveInputManager.Flaps = StartFlap;
	}

	/// <summary>
	/// Logs the start of the level for analytics, fades in the music, and at the lowest quality
	/// setting switches off every light under objects tagged LandingLights.
	/// </summary>
	protected virtual void Start()
	{
		PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + Master.Aircraft, 1);

		if (Master.currentPlayBox.isFastLand)
		{
			RAnalytics.DesignEvents("LANDNOW", "Start", Master.Aircraft, Master.currentPlayBox.level.ToString(), null);
			Answers.LogLevelStart("LANDNOW", null);
		}
		else if (Master.currentPlayBox.isMission)
		{
			// Missions and challenges log the same CAREER category, told apart only by PlayID.
			RAnalytics.DesignEvents("CAREER", "Start", Master.currentPlayBox.PlayID, null, null);
			Answers.LogLevelStart("CAREER", null);
		}
		else if (Master.currentPlayBox.isChallenge)
		{
			RAnalytics.DesignEvents("CAREER", "Start", Master.currentPlayBox.PlayID, null, null);
			Answers.LogLevelStart("CAREER", null);
		}
		else if (Master.currentPlayBox.isFlightSimulator)
		{
			RAnalytics.DesignEvents("FLIGHTSIM", "Start", "TotalStart", null, null);
			RAnalytics.DesignEvents("FLIGHTSIM", "Start", "Airport", Master.currentPlayBox.flightSimulator.airport.Ident, null);
			// The play box level number is cast to the flight simulator type, so the analytics
			// label is that enum's name.
			RAnalytics.DesignEvents("FLIGHTSIM", "Start", ((FlightSimulator.FlightSimulatorType)Master.currentPlayBox.level).ToString(), Master.Aircraft, Master.currentPlayBox.subLevel.ToString());
			Answers.LogLevelStart("FLIGHTSIM", null);
		}

		BackgroundMusicManager.FadeToMusic(7);
		Handheld.StopActivityIndicator();

		if (QualitySettings.GetQualityLevel() == 0)
		{
			foreach (var X in GameObject.FindGameObjectsWithTag("LandingLights"))
			{
				foreach (var X2 in X.GetComponentsInChildren<Light>())
					X2.enabled = false;
			}
		}

		InputManager.ActiveInputManager.Potenza = StartPotenza;
		CameraGroup.GetComponent<CameraSmooth>().enabled = false;

		// Fog is switched off here and switched back on by InitMission.
		RenderSettings.fog = false;

		setCameraRect(false);
	}

	/// <summary>
	/// Shows the in-app purchase view only when both the bundle and ads flags are set. The airport
	/// must differ from the last one shown, the show count must be under the limit, and the ident
	/// must appear as a substring of the fixed list.
	/// </summary>
	public virtual void ShowInAppPush(string currentAirport)
	{
		if (Master.hasAssetBundle && Master.Ads) // AD-FREE UNLOCK
		{
			// solo se non l'ho mostrato in quell'aiorporto
			// e se il numermero di mostre e' meno de N
			if (!currentAirport.Equals(MenuViewPushInApp.LastAirportShowed) &&
			    MenuViewPushInApp.ShowCount < MenuViewPushInApp.MAXSHOWS &&
			    "LXGB;EGBB".Contains(currentAirport))
			{
				MenuMaster.instance.LoadViewImmediate("PushInApp");
				MenuViewPushInApp.LastAirportShowed = currentAirport;
			}
		}
	}

	/// <summary>
	/// Starts play: it creates the control panels, shows the external view, enters step 0, restarts
	/// time and then runs InitMission. InitMission must come last because SetStep and the controls
	/// have to exist before the state becomes PLAYING.
	/// </summary>
	public virtual void StartMission()
	{
		BackgroundMusicManager.Stop();
		iAD.HideBannerIfNeeded();
		Master.Paused = false;

		InstantiateControls();

		// In ogni caso start con la visuale aerea:
		SetView(0);
		SetStep(0);

		Time.timeScale = 1.0f;

		Started = true;

		InitMission();

		if (QualitySet.forceMemoryRelease)
			Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Creates one control panel. It uses the aircraft's customised version when there is one and
	/// the shared version otherwise, preferring a panel already installed in the cache. Each
	/// SingleControlManager inside is registered in SingleControls under "{index}_{objectName}", so
	/// names must be unique within a panel.
	/// </summary>
	protected GameObject InstantiateControlPanel(int index, bool active)
	{
		GameObject panel;
		string cacheKey = string.Format("Controls_Panel{0}", index);
		string bundleFile = string.Format("Aircrafts/Shared/Controls_Panel{0}", index);
		if (ActiveAircraft.isControlPanelCustomized(index))
		{
			cacheKey = string.Format("Controls_Panel{0}_{1}", AircraftModel, index);
			bundleFile = string.Format("Aircrafts/{0}/Controls_Panel{1}", AircraftModel, index);
			
		}
		panel = levelCache.GetPreInstalledControls(cacheKey);
		if (panel == null)
		{
			GameObject panelPrefab = levelCache.GetCopy(cacheKey, bundleFile);
			panel = NGUITools.AddChild(Manager.instance.AirplaneControls, panelPrefab);
			// Only the temporary copy returned by the cache is destroyed; the child added under
			// AirplaneControls stays.
			Destroy(panelPrefab); // rimuovo la copia
		}
		
		panel.SetActive(true);

		SingleControlManager[] controls = panel.GetComponentsInChildren<SingleControlManager>(true);
		foreach (SingleControlManager control in controls)
		{
			string controlIndexedKey = string.Format("{0}_{1}", index, control.gameObject.name);
			SingleControls.Add(controlIndexedKey, control);
		}

		// The panel is active while its controls are collected and only then set to the requested
		// state.
		panel.SetActive(active);
		panel.name = string.Format("Controls_Panel{0}", index);

		return panel;
	}

	/// <summary>
	/// Same pattern for a tutorial overlay: it uses the pre-installed copy if present, otherwise
	/// loads it from Tutorials/, registers it under its own name and leaves it hidden.
	/// </summary>
	protected GameObject InstantiateTutorial(string name)
	{
		GameObject tutorialControls = levelCache.GetPreInstalledControls(name);
		if (tutorialControls == null)
		{
			GameObject tutorialControlsModel = (GameObject)Instantiate(Resources.Load(string.Format("Tutorials/{0}", name)));
			tutorialControls = NGUITools.AddChild(Manager.instance.AirplaneControls, tutorialControlsModel);
			Destroy(tutorialControlsModel); // rimuovo la copia
		}
		SingleControls.Add(name, tutorialControls.GetComponent<SingleControlManager>());
		tutorialControls.SetActive(false);
		tutorialControls.name = name;
		return tutorialControls;
	}

	/// <summary>
	/// Called once per level from StartMission. A second call would try to add the same keys again,
	/// and Dictionary.Add would throw.
	/// </summary>
	protected virtual void InstantiateControls()
	{
		ControlPanels = new GameObject[6];
		ControlPanels[0] = InstantiateControlPanel(0, true);
		ControlPanels[1] = InstantiateControlPanel(1, false);
		ControlPanels[2] = InstantiateControlPanel(2, false);
		ControlPanels[3] = InstantiateControlPanel(3, false);
		ControlPanels[4] = InstantiateControlPanel(4, false);
		ControlPanels[5] = InstantiateControlPanel(5, false);

		genericInfoEvidence = InstantiateTutorial("Tutorial_GenericInfo").GetComponent<SingleControlManager>();

		// POSIZIONE 0 ORA SONO I general departure/arrivals !! E1 è il simple ! 

		currentPanelIndex = 0;

		SingleControls.Add("SwitchR", SwitchR = Manager.instance.AirplaneControls.transform.Find("SwitchR").GetComponent<SingleControlManager_Selector>());
		SingleControls.Add("SwitchL", SwitchL = Manager.instance.AirplaneControls.transform.Find("SwitchL").GetComponent<SingleControlManager_Selector>());
	}

	/// <summary>
	/// Switching panels releases held inputs, swaps which panel is visible, lets derived levels
	/// react through OnPanelSelect and recomputes the camera rects. Setting the index it already
	/// has does nothing.
	/// </summary>
	public int CurrentPanelIndex
	{
		get { return currentPanelIndex; }
		set
		{
			if (currentPanelIndex == value) return;
			// Leaving the map panel (index 3) reinitialises the in-game map.
			if (currentPanelIndex == 3)
			{
				MapInGame.instance.initializeMap(true);
			}
			releaseControl(currentPanelIndex);

			ControlPanels[currentPanelIndex].SetActive(false);
			ControlPanels[value].SetActive(true);
			currentPanelIndex = value;
			OnPanelSelect(currentPanelIndex);
			setCameraRect(false);

			// Panels 0 to 2 belong to the right selector and 3 to 5 to the left, and the unused
			// selector gets -99. For example, value 4 sets SwitchR to -99 and SwitchL to 1.
			if (currentPanelIndex < 3)
			{
				SwitchL.SelectedIndex = -99;
				SwitchR.SelectedIndex = CurrentPanelIndex;
			}
			else
			{
				SwitchR.SelectedIndex = -99;
				SwitchL.SelectedIndex = CurrentPanelIndex - 3;
			}
		}
	}

	/// <summary>
	/// Hook for derived levels, called after the new panel is visible and before the camera rects
	/// are recomputed.
	/// </summary>
	protected virtual void OnPanelSelect(int panelIndex)
	{
	}

	/// <summary>
	/// Clears inputs that a control on the panel being hidden may be holding: airbrake, fuel
	/// transfer, rudder, defuel and each engine's manual starter. Power is cut only when reversers
	/// were engaged.
	/// </summary>
	private void releaseControl(int currentPanelIndex)
	{
		// reverse setted
		if (InputManager.ActiveInputManager.Inversori > 0)
		{
			InputManager.ActiveInputManager.Potenza = 0f;
			InputManager.ActiveInputManager.Inversori = 0f;
		}

		InputManager.ActiveInputManager.Airbrake = 0f;
		InputManager.ActiveInputManager.moveFuelValue = 0f;
		InputManager.ActiveInputManager.RudderValue = 0f;
		InputManager.ActiveInputManager.setDefuelLeft(false);
		InputManager.ActiveInputManager.setDefuelRight(false);
		for (int i = 0; i < ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
			InputManager.ActiveInputManager.setEngineManualStarter(i, false);
	}

	// dopo select del panel vengono fatti i calcoli del rect per la camera

	public void SetCamerasOverNGUI()
	{
		MainCameraComponent.depth = 90;
		MainDetailCamera.GetComponent<Camera>().depth = 110;
		CockpitCameraComponent.depth = 100;
		InnerCockpitCameraComponent.depth = 100;
	}

	public void SetCamerasUnderNGUI()
	{
		if (MainCamera != null)
			MainCameraComponent.depth = -1;
		if (MainDetailCamera != null)
			MainDetailCamera.GetComponent<Camera>().depth = 1;
		if (CockpitCamera != null)
			CockpitCameraComponent.depth = 0;
		if (InnerCockpitCamera != null)
			InnerCockpitCameraComponent.depth = 18;
	}

	/// <summary>
	/// Picks a camera viewport for the current panel, or for the pause screen, and a touch-drag
	/// area inside it. The area is derived from the side and bottom margins plus a fixed top margin
	/// of 0.15 and converted to pixels. All four scene cameras get the same viewport, and the
	/// cockpit touch area is copied from the external one.
	/// </summary>
	public void setCameraRect(bool forPause)
	{
		// prendo 0.2 * ?  meta' lato e min lato x a destra per avere un area di 0.8 x 0.8
		float leftMargin = 0.2f;
		float bottomMargin = 0.2f;

		var rectForCamera = new Rect(0, 0, 1, 1);

		if (forPause)
			cameraRectMode = CameraRectMode.Pause;
		else
		{
			// Map takes priority: panel 3 uses the map LCD rect, panel 0 the full screen, and
			// every other panel leaves room at the bottom.
			if (currentPanelIndex == 3)
				cameraRectMode = CameraRectMode.Map;
			else if (currentPanelIndex == 0)
				cameraRectMode = CameraRectMode.SimpleControl; // panel showed is the normal control ( throttle/ah2 / altimetro 2x / verticalspeed )
			else
				cameraRectMode = CameraRectMode.Panel;
		}
			
		// ATTENZIONE: le x sono calcolate in % rispetto al lato sinistro meno il margin stabilito
		
		if (cameraRectMode == CameraRectMode.SimpleControl) // all
		{
			rectForCamera = new Rect(0, 0.0f, 1, 1f);
			leftMargin = 0.2f;
			bottomMargin = 0.15f;
		}
		else if (cameraRectMode == CameraRectMode.Panel) // 728x242
		{
			if (Master.IsTablet)
			{
				// For example, on a phone the Panel viewport starts at y 0.38 with height 0.62.
				// The touch box then uses margins 0.15 and 0.43, giving width 0.7 and height 1 -
				// 0.43 - 0.15 = 0.42. On a 1920x1080 screen that is x 288, y 464.4, 1344 by 453.6
				// pixels.
				rectForCamera = new Rect(0, CameraTabletHeight, 1, 1 - CameraTabletHeight);
				leftMargin = 0.15f;
				bottomMargin = CameraTabletHeight + 0.05f;
			}
			else
			{
				rectForCamera = new Rect(0, CameraPhoneHeight, 1, 1 - CameraPhoneHeight);
				leftMargin = 0.15f;
				bottomMargin = CameraPhoneHeight + 0.05f;
			}
			// iphone 728 x 242

		}
		else if (cameraRectMode == CameraRectMode.FullScreen)
		{
			rectForCamera = new Rect(0, 0.0f, 1, 1f);
			leftMargin = 0.15f;
			bottomMargin = 0.0f;

		}
		else if (cameraRectMode == CameraRectMode.Map)
		{
			rectForCamera = cameraMapLcdRect;
			leftMargin = 1f;
			bottomMargin = 0.0f;
		}
		else if (cameraRectMode == CameraRectMode.Pause)
		{
			rectForCamera = new Rect(0, 0.0f, 1, 1f);
			leftMargin = 0.2f;
			bottomMargin = 0.0f;
		}

		else
		{
			Debug.LogError("Unknow camera mode!");
		}

		float boundingBoxWidth = 1f - leftMargin * 2;
		float boundingBoxHeight = 1f - bottomMargin - 0.15f;
		touchCamera.rectBoundingBox = new Rect(leftMargin * Screen.width, bottomMargin * Screen.height, boundingBoxWidth * Screen.width, boundingBoxHeight * Screen.height);

		// sync the cockpit camera
		cockpitTouch.rectBoundingBox = cockpitTouch.rectBoundingBox1 = touchCamera.rectBoundingBox;
		
		MainCameraComponent.rect = rectForCamera;
		MainDetailCamera.GetComponent<Camera>().rect = rectForCamera;
		CockpitCameraComponent.rect = rectForCamera;
		InnerCockpitCameraComponent.rect = rectForCamera;  // CLIPPING PROBLEMS ??! ON STEP F
	}


	public virtual bool canSelectControlPanel(int index)
	{
		return true;
	}

	/// <summary>
	/// Searches the container and its descendants in hierarchy order and returns the first object
	/// with that exact name, or null. GetComponentsInChildren without includeInactive skips
	/// inactive objects.
	/// </summary>
	public static GameObject FindGO(GameObject Container, string Name)
	{
		Transform[] Objects = Container.GetComponentsInChildren<Transform>();

		foreach (Transform ActiveObject in Objects)
			if (ActiveObject.gameObject.name == Name) return ActiveObject.gameObject;

		return null;
	}

	// SETUP DELLE VISTE:
	public void SetView(int view)
	{
		InputManager.ActiveInputManager.ResetView(true);

		switch (view)
		{
			// View 0 re-parents the main camera to the camera group at zero offset, so the
			// touch-orbit controls drive it.
			case 0: // MULTICAMERA !
				MainCamera.transform.parent = CameraGroup.transform;
				MainCamera.transform.localPosition = Vector3.zero;
				MainCamera.transform.localEulerAngles = Vector3.zero;
				touchCamera.enabled = true;

				CockpitCamera.SetActive(false);
				MainCamera.SetActive(true);
				Shadow.SetActive(true);

				break;
			case 1:
				touchCamera.enabled = false;
				MainCamera.SetActive(false);
				CockpitCamera.SetActive(true);
				CockpitCamera.GetComponentInChildren<Camera>().fieldOfView = 70f;
				Shadow.SetActive(false);
				// Re-running OnEnable lets each cockpit orientation script reset itself whenever
				// the cockpit view is entered.
				foreach (CockpitOrientation X in cockpit.GetComponentsInChildren<CockpitOrientation>())
				{
					X.OnEnable();
				}
				cockpit.gameObject.SendMessage("CockpitActivation", SendMessageOptions.DontRequireReceiver);
				break;

			case 2:
				touchCamera.enabled = false;
				MainCamera.SetActive(false);
				// Setup Camera Posizione dei 2 cockpit osservers: (3 d, 10.5f,-1.0f,0f)
				CockpitCamera.transform.localEulerAngles = Vector3.zero;
				CockpitCamera.SetActive(true);
				CockpitCamera.GetComponentInChildren<Camera>().fieldOfView = 70f;
				Shadow.SetActive(false);
				break;
			default:
				touchCamera.enabled = false;
				CockpitCamera.SetActive(false);
				MainCamera.SetActive(true);
				Shadow.SetActive(true);
				additionalCameras[CameraView - 3].Init();
				break;
		}

		setCameraRect(false);

		currentView = view;
	}

	/// <summary>
	/// Returns the main camera while it is active and enabled, and the cockpit camera otherwise.
	/// </summary>
	public Camera getActiveCamera()
	{
		if (MainCameraComponent.isActiveAndEnabled)
			return MainCameraComponent;
		else
			return CockpitCameraComponent;
	}
	/// <summary>
	/// The cockpit overlay is shown only when it is enabled and the cockpit view is recorded in
	/// Master.CameraView.
	/// </summary>
	public virtual void ActiveCockpit(bool enabled)
	{
		cockpit.SetActive(enabled && Master.CameraView == 1);
	}

	// STEPS ( MISSION PROGRESSION)
	public virtual void NextStep()
	{
		// Moves on to the next step. After the last one, any phase still open is logged as ended,
		// the in-game buttons are hidden and CurrentStep becomes null, which starts the end
		// countdown in FixedUpdate.
		if (CurrentStepIndex < Steps.Count - 1)
		{

			SetStep(CurrentStepIndex + 1);
		}
		else
		{
			// Ids are collected first and updated after the loop, because changing a Dictionary
			// while enumerating it throws.
			var idsToClose = new List<int>();

			foreach (var item in phaseLog)
			{
				if (item.Value == 0)
				{
					RAnalytics.DesignEvents("PHASESTEP", "MissionStepEnd", Master.currentPlayBox.PlayID, 
					                        string.Format("{0}", phaseDescription(item.Key) + "_End"));

					idsToClose.Add(item.Key);
				}
			}

			foreach (var id in idsToClose)
			{
				phaseLog.Remove(id);
				// Remove followed by Add sets the value to 1, marking the phase as closed.
				phaseLog.Add(id, 1);
			}
			HideButtons();

			CurrentStep = null;
		}
	}

	// mostro o meno i pulsanti durante gli step
	public virtual void HideButtons()
	{
		if (MenuMaster.instance.ActiveMenuView == null)
			return;
		if (Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "View") != null)
			Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "View").SetActive(false);
		if (Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Pause") != null)
			Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Pause").SetActive(false);
		if (Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Alarm") != null)
			Master.FindGO(MenuMaster.instance.ActiveMenuView.gameObject, "Alarm").SetActive(false);
		(MenuMaster.instance.ActiveMenuView as MenuViewInGame).EnableSkip();
		Manager.instance.showPanelSelector(false, false);
	}

	public virtual void ifCanSkipCurrentMessage()
	{
		if (CurrentStep != null)
		{
			CurrentStep.skipIfCan();
		}
	}

	/// <summary>
	/// Builds the analytics label for a phase: the id padded to two digits, plus "_" and the name
	/// from phaseDescriptions when one exists. For example, id 3 with a name at index 3 gives "03_"
	/// plus that name, and with a shorter list just "03".
	/// </summary>
	private string phaseDescription(int p)
	{
		string s = string.Format("{0:00}", p);
		if (phaseDescriptions.Count > p)
		{
			s = s + "_" + phaseDescriptions[p];
		}
		return s;
	}

	public virtual void SetStep(int StepIndex) // RESify
	{
		CurrentStepIndex = StepIndex;
		// A level with no steps ends them at once, as NextStep does past the last one, so the end
		// countdown leads to Win.
		if (Steps.Count == 0)
		{
			NextStep();
			return;
		}
		// StepIndex must be within Steps.
		LevelStep TheStep = Steps[StepIndex];
		if (TheStep.message != null)
		{
			// The running GUI message is stopped only when both the outgoing and the incoming step
			// carry a message.
			if ((CurrentStep != null && CurrentStep.message != null))
			{
				Manager.instance.GUIMessage.Stop();
			}
		}

		CurrentStep = TheStep;
		// ho finito questo step
		if (!phaseLog.ContainsKey(CurrentStep.levelPhaseID))
		{
			var idsToClose = new List<int>();
			foreach (var item in phaseLog)
			{
				if (item.Value == 0)
				{
					RAnalytics.DesignEvents("PHASESTEP", "MissionStepEnd", Master.currentPlayBox.PlayID, 
					                        string.Format("{0}", phaseDescription(item.Key) + "_End"));

					idsToClose.Add(item.Key);
				}
			}

			foreach (var id in idsToClose)
			{
				phaseLog.Remove(id);
				phaseLog.Add(id, 1);
			}


			phaseLog.Add(CurrentStep.levelPhaseID, 0);
			RAnalytics.DesignEvents("PHASESTEP", "MissionStepStart", Master.currentPlayBox.PlayID, 
			                        string.Format("{0}", phaseDescription(CurrentStep.levelPhaseID) + "_Start"));

		}

		CurrentStep.Init();

		// A step that is already accomplished right after Init is skipped straight away. This can
		// chain through several steps, and past the last one it ends the step list.
		if (!CurrentStep.isAccomplished())
		{
			CurrentStep.DisplayStartMessage();
		}
		else
		{
			NextStep(); // e' la protezione x step scambiati ! 
		}
	}

	/// <summary>
	/// Meant to be called while a stall is detected. The first time, it inserts the stall step and
	/// its confirmation step in front of the current step and switches to the stall step, so the
	/// interrupted step runs again afterwards. It returns true while either stall step is current.
	/// </summary>
	protected bool isStallInProgress()
	{

		if (stepStall == null)
		{
			stepStall = LevelStep_Stall.getWithDefaultMessages();
			stepStallOk = new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_stall_ok", TextMessageEntity.Expression.Normal));
			stepStallOk.levelPhaseID = stepStall.levelPhaseID = PHASESTALLPROCEDURE;
		}

		if (CurrentStep != stepStall && !stepStall.isAccomplished())
		{
			// For example, a stall during step 4 leaves Steps[4] as the stall step, Steps[5] as
			// the confirmation and the original step at index 6.
			int indexOfStallStep = Steps.IndexOf(CurrentStep);
			CurrentStep.Stop();
			Steps.Insert(indexOfStallStep, stepStall);
			Steps.Insert(indexOfStallStep + 1, stepStallOk);
			SetStep(indexOfStallStep);
			return true;
		}
		// Once the stall step is accomplished, this returns true only while the confirmation step,
		// which shares the stall phase id, is current.
		return CurrentStep.levelPhaseID == PHASESTALLPROCEDURE;
	}


	public void StartDisplayCurrentstepMessage(float startDelay, string audioclipName, float delayFromAudioClip, TextMessageEntity message, SingleControlManager tutorialControl, string tutorialVerb)
	{
		StartCoroutine(DisplayCurrentstepMessage(startDelay, audioclipName, delayFromAudioClip, message, tutorialControl, tutorialVerb));
	}

	/// <summary>
	/// Plays a step's radio clip after startDelay, then after delayFromAudioClip shows its text and
	/// highlights its tutorial control. Each wait is followed by a check that the step index has
	/// not changed, so output from a step that has already been left is dropped.
	/// </summary>
	public IEnumerator DisplayCurrentstepMessage(float startDelay, string audioClipName, float delayFromAudioClip, TextMessageEntity message, SingleControlManager tutorialControl, string tutorialVerb)
	{
		int currentStepIndex = CurrentStepIndex;
		yield return new WaitForSeconds(startDelay);

		// check the mission as no been closed
		if (currentStepIndex == CurrentStepIndex && Master.GameState == eGameState.PLAYING)
		{
			if (!String.IsNullOrEmpty(audioClipName))
			{
				Gui.GetComponentInChildren<AudioRadio>().AddAudioMessage(audioClipName);
			}

			if (message != null || tutorialControl != null)
			{
				yield return new WaitForSeconds(delayFromAudioClip);
				
					// check the mission as no been closed
				if (currentStepIndex == CurrentStepIndex)
				{
					if (message != null)
					{
						Manager.instance.GUIMessage.DisplayMessage(message.text, message.duration);
					
					}

					if (tutorialControl != null)
					{
						tutorialControl.gameObject.SetActive(true);
						if (!String.IsNullOrEmpty(tutorialVerb))
						{
							tutorialControl.Evidence(tutorialVerb);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the generic info tutorial overlay created by InstantiateControls and highlights the
	/// given item, so it needs InstantiateControls to have run.
	/// </summary>
	public void showGenericInfoEvidence(string evidence)
	{
		genericInfoEvidence.gameObject.SetActive(true);
		genericInfoEvidence.Evidence(evidence);
	}

	/// <summary>
	/// Adds this flight's time to the saved total and stops aircraft audio. The first call while
	/// not already in WIN also freezes gameplay, switches to an orbiting external camera and
	/// restores full-screen rects. It does not load the Win view; ShowWinSummary does that.
	/// </summary>
	public virtual void Win() // RESIFY NEW FACTOR IN PLACE
	{
		if (QualitySet.forceMemoryRelease)
			Resources.UnloadUnusedAssets();

		PlayerPrefs.SetFloat("flighttime", PlayerPrefs.GetFloat("flighttime", 0f) + FlightTime);

		Debug.Log("Win");
		BackgroundMusicManager.FadeToMusic(1);

		ActiveAircraft.StopAudio();

		if ((Master.GameState != eGameState.WIN))
		{
			Master.GameState = eGameState.WIN;
			InputManager.ActiveInputManager.ScreenSleepSystem();
			Master.Paused = true;

			ActiveCockpit(false);
			// Coming from the cockpit view, the camera group is moved 10 units above the aircraft
			// so the orbit starts close to it.
			if (currentView == 1)
			{
				CameraGroup.transform.position = ActiveAircraft.transform.position + ActiveAircraft.transform.up * 10f;
				CameraGroup.transform.rotation = ActiveAircraft.transform.rotation;
			}

			SetView(0);

			touchCamera.enabled = false;

			CameraGroup.GetComponent<CameraSmooth>().enabled = false;
			CameraGroup.GetComponent<RotateAR2>().enabled = true;

			InputManager.ActiveInputManager.ResetView(true);

			resetCameraRect(); // in win siamo nel rect normale
		}
	}

	public virtual void ShowWinSummary()
	{
		MenuMaster.instance.LoadViewImmediate("Win");
	}

	public void GameOver()
	{
		GameOver(String.Empty);
	}

	/// <summary>
	/// Restores full-screen viewports for three cameras; the inner cockpit camera's rect is left
	/// unchanged.
	/// </summary>
	public void resetCameraRect()
	{
		MainCameraComponent.rect = new Rect(0, 0, 1, 1f);
		MainDetailCamera.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1f);
		CockpitCameraComponent.rect = new Rect(0, 0, 1, 1f);
	}

	/// <summary>
	/// Shows the MissionTimer object under the airplane controls and gives it the mission time; it
	/// must exist in that hierarchy.
	/// </summary>
	public void ActivateTimer(float time)
	{
		GameObject missionTimerPack = Manager.instance.AirplaneControls.transform.Find("MissionTimer").gameObject;
		missionTimer = missionTimerPack.GetComponent<MissionTimer>();
		missionTimer.missionTime = time;
		 
		missionTimerPack.SetActive(true);

		timerEnabled = true;
	}

	public virtual void MissionTimeOut() // RESIFY NEW TIMER
	{
		GameOver(Localization.Get("mission_fail_time"));
	}

	/// <summary>
	/// Seconds spent more than 30000 units from the navigation target; it is reset whenever the
	/// aircraft comes back within that distance.
	/// </summary>
	private float timeOutOfMission = 0;

	/// <summary>
	/// Logs every open phase as failed and saves flight time. On the first call it also freezes
	/// gameplay, points the orbit camera at the aircraft's crash target, stores the message in
	/// EndMessage and shows the game-over summary. Later calls repeat only the logging and the
	/// saving.
	/// </summary>
	public virtual void GameOver(string Message) // RESIFY NEW FACTOR
	{
		// log phase as un accomplished by default, I look for non accomplish one & log it
		var idsToClose = new List<int>();
		foreach (var item in phaseLog)
		{
			if (item.Value == 0)
			{
				RAnalytics.DesignEvents("PHASESTEP", "MissionStepFail", Master.currentPlayBox.PlayID, string.Format("{0}", phaseDescription(item.Key) + "_Fail"));
				idsToClose.Add(item.Key);
			}
		}

		foreach (var id in idsToClose)
		{
			phaseLog.Remove(id);
			phaseLog.Add(id, 1);
		}
		if (QualitySet.forceMemoryRelease)
			Resources.UnloadUnusedAssets();

		PlayerPrefs.SetFloat("flighttime", PlayerPrefs.GetFloat("flighttime", 0f) + FlightTime);

		Debug.Log("Level.GameOver");
		BackgroundMusicManager.FadeToMusic(2);
		ActiveAircraft.StopAudio();

		if ((Master.GameState != eGameState.GAMEOVER))
		{
			Debug.Log("ENTER GAMEOVER");
			Master.Paused = true;
			InputManager.ActiveInputManager.ScreenSleepSystem();

			ActiveCockpit(false);
			if (currentView == 1)
			{
				CameraGroup.transform.position = ActiveAircraft.transform.position + ActiveAircraft.transform.up * 10f;
				CameraGroup.transform.rotation = ActiveAircraft.transform.rotation;
			}
			SetView(0);
			Shadow.SetActive(false);

			CameraGroup.GetComponent<CameraSmooth>().enabled = false;

			InputManager.ActiveInputManager.ResetView(true);

			Manager.instance.GUIMessage.Stop();

			Master.GameState = eGameState.GAMEOVER;

			CameraGroup.GetComponent<RotateAR2>().target = ActiveAircraft.crashLookTarget.transform;
			CameraGroup.GetComponent<CameraSmooth>().enabled = false;
			CameraGroup.GetComponent<RotateAR2>().enabled = true;

			touchCamera.enabled = false;

			EndMessage = Message;

			resetCameraRect(); // in win siamo nel rect normale


			ShowGameOverSummary();
		}
	}

	public virtual void ShowGameOverSummary()
	{
		MenuMaster.instance.LoadViewImmediate("End");
	}

	/// <summary>
	/// Per-tick driver. It only acts while PLAYING: it accumulates flight and level time, then
	/// either waits for skip after the aircraft reaches the ESPLOSO state, counts down to Win once
	/// the steps are finished, or updates the current step. Because LevelTime grows only while
	/// playing, loadingCompleted becomes true one second into play.
	/// </summary>
	protected virtual void FixedUpdate()
	{
		if (LevelTime > 1f)
		{
			loadingCompleted = true;
		}
		if (Master.GameState == eGameState.PLAYING)
		{
			// Aggiorniamo il cronometro legato intero del volo:
			if ((ActiveAircraft.Stato == eAereoState.ATTERRATO) && (!Master.Replay))
				FlightTime += Time.deltaTime;

			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so both timers advance by
			// it each tick.
			LevelTime += Time.deltaTime; // in realtime mai settati i reali

			// Se stai esplodendo non controllo la pausa ( bug iPad ) - nonche' lo stop della musica
			if ((ActiveAircraft.Stato == eAereoState.ESPLOSO))
			{
				if (skipPressed)
				{
					string key;
					// The failure text key depends on the play box type, and missions and unknown
					// types share the same key. The aircraft's collision description is appended
					// after a blank line.
					if (Master.currentPlayBox.isMission) { key = "mission_fail_collision"; } else if (Master.currentPlayBox.isChallenge) { key = "challenge_fail_collision"; } else if (Master.currentPlayBox.isFastLand) { key = "fastland_fail_collision"; } else { key = "mission_fail_collision"; }
					GameOver(Localization.Get(key) + "\n\n" + ActiveLevel.ActiveAircraft.CollisionDescription);
				}
			}
			else
			{
				// Step Aggiornati in stato attivo:
				if (CurrentStep == null)
				{
					endtimeLeft -= Time.deltaTime;
					// Win is called on every tick after the countdown reaches zero; the state
					// check inside Win keeps the transition to a single run.
					if (endtimeLeft <= 0.0f)
						Win();
				}
				else
                {
					// Applies only when both the bundle and ads flags are set. More than 5 seconds
					// in a row beyond 30000 units from the navigation target fails the mission.
					if (Master.hasAssetBundle && Master.Ads && (RW_NavigationManager.instance != null && RW_NavigationManager.instance.NavigationState.Distance > 30000.0f))
                    {
						Debug.Log("Debug: distance:" + RW_NavigationManager.instance.NavigationState.Distance);
						timeOutOfMission += Time.deltaTime;
						if (timeOutOfMission > 5.0f)
                        {
							GameOver(Localization.Get("mission_fail_todistance"));
                        }
                    }
                    else
                    {
						timeOutOfMission = 0;
                    }
					CurrentStep.Update();
				}
			}
		}
	}

	/// <summary>
	/// These replay and camera hooks do nothing in this class; they are virtual so a derived level
	/// can supply the behaviour.
	/// </summary>
	public virtual void ResetCameraCinema()
	{
	}

	public virtual void ResetReplay()
	{
	}

	public virtual void InitReplay(int index)
	{
	}

	public virtual void StartReplay()
	{
	}

	public virtual void StopReplay()
	{
	}

	public virtual void PauseReplay()
	{
	}

	public virtual void PlayPauseReplay()
	{
	}

	public virtual void SetReplayCamera(int Index)
	{
	}

	public virtual void NextReplayCamera()
	{
	}

	/// <summary>
	/// Reports no achievements unless a derived level overrides it.
	/// </summary>
	public virtual bool CheckAchievements()
	{
		return false;

	}

	// MOD SHOT: new way to customize airports
	public void CustomizeAirport(GameObject go, RW_Airport element)
	{
		go.transform.GetChild(0).gameObject.AddComponent<AntiZFighting>();
		go.transform.GetChild(0).Find("AirportBase").gameObject.AddComponent<AntiZFightingLevel>().level = AntiZFightingLevel.LevelTag.BaseAeroporto;
		go.transform.GetChild(0).Find("Ground_Asphalt").gameObject.AddComponent<AntiZFightingLevel>().level = AntiZFightingLevel.LevelTag.RunWay;
		go.transform.GetChild(0).Find("Decal_Taxi").gameObject.AddComponent<AntiZFightingLevel>().level = AntiZFightingLevel.LevelTag.RunWaySign;
	}
}
