// The level scene of the start ("level1"): the objects that Level, its aircraft and the level's views
// look up by name or inspector field, as the scene file holds them, and the prefabs the level loads
// from Resources (the chosen level, each catalogue aircraft's aircraft, cockpit, shadow and
// instrument prefabs, the six control panels, the generic tutorial pointer and the challenges' objects,
// ChallengePrefabs.cs), all with blank art.
// The scene's Manager is made last: its Awake instantiates Levels/<Master.currentPlayBox.SelectedLevelName>.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The class on the level prefab; null gives the game's class named as the prefab
    /// (EL_Mission0102, Level_StandardChallenger, Level_FastLand, Level_FlightSimulator).
    /// </summary>
    public static Type LevelClass;

    /// <summary>Engines of each aircraft prefab.</summary>
    public const int AircraftEngines = 4;

    /// <summary>The levels that start on a runway rather than in flight.</summary>
    static readonly string[] RunwayStartLevels = { "EL_Mission0001", "EL_Mission0004", "EL_Mission0101" };

    /// <summary>The views the level code opens by name; each has the game's MenuView{name} class when the build holds it.</summary>
    static readonly string[] LevelViews = { "LoadingTerrain", "InGame", "Pause", "StartDelayed", "PushInApp", "Win", "End", "Replay", "NextLevel", "Loading" };

    /// <summary>The views whose class is named otherwise.</summary>
    static readonly string[,] LevelViewClasses = { { "StartDelayed", "MenuViewStart" }, { "NextLevel", "MenuViewNext" } };

    static void Level1()
    {
        RegisterLevelPrefabs();

        FrameLoop.CreateSceneObject("StateManager", typeof(StateManager));
        FrameLoop.CreateSceneObject("WorldManager", typeof(RW_WorldManager));
        FrameLoop.CreateSceneObject("WeatherSet", typeof(RW_WeatherSet));
        FrameLoop.CreateSceneObject("NavigationManager", typeof(RW_NavigationManager));
        FrameLoop.CreateSceneObject("LevelCache", typeof(LevelCache));
        NewChild(new GameObject("GUI"), "AudioRadio", typeof(AudioSource), typeof(AudioRadio));

        GameObject mainCamera = FrameLoop.CreateSceneObject("MainCamera", typeof(Camera), typeof(FlareLayer), typeof(ShadowsQualityCamera));
        NewChild(mainCamera, "MainDetailCamera", typeof(Camera), typeof(FlareLayer), typeof(ShadowsQualityCamera));
        // The sky dome of the time-of-day sky, its sun the scene's light.
        GameObject skyDome = FrameLoop.CreateSceneObject("SkyDome", false, typeof(TOD_Sky));
        skyDome.transform.parent = new GameObject("Terrains").transform;
        skyDome.GetComponent<TOD_Sky>().Components.Light = NewChild(skyDome, "Light", typeof(Light));
        skyDome.SetActive(true);
        // The plain world's sea, a flat plane at height 0 on the water layer, named as the aircraft reads it.
        GameObject ocean = FrameLoop.CreateSceneObject("Ocean", typeof(BoxCollider));
        ocean.layer = RW_WorldManager.WaterLayer;
        ocean.GetComponent<BoxCollider>().size = new Vector3(4000000f, 100f, 4000000f);
        ocean.GetComponent<BoxCollider>().center = new Vector3(0f, -50f, 0f);
        FrameLoop.CreateSceneObject("innercockpitcamera", typeof(Camera), typeof(CameraCockpitTouch));
        FrameLoop.CreateSceneObject("CameraGroup", typeof(CameraSmooth), typeof(CameraTouch), typeof(RotateAR2));
        FrameLoop.CreateSceneObject("CockpitCamera", typeof(Camera));
        new GameObject("centerofmass");

        // The views sit under the NGUI root, at the scale NGUI gives it: the screen's height is 2 units.
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.transform.localScale = Vector3.one * (2f / Screen.height);
        MenuView[] views = new MenuView[LevelViews.Length];
        for (int i = 0; i < views.Length; i++)
        {
            string name = "MenuView" + LevelViews[i];
            for (int j = 0; j < LevelViewClasses.GetLength(0); j++)
                if (LevelViewClasses[j, 0] == LevelViews[i]) name = LevelViewClasses[j, 1];
            Type view = typeof(MenuView).Assembly.GetType(name) ?? typeof(MenuView);
            views[i] = View(LevelViews[i], view, false);
            views[i].transform.parent = uiRoot.transform;
        }
        LevelViewParts(views);
        NewMenuMaster(typeof(MenuMaster), null, views);

        GameObject manager = FrameLoop.CreateSceneObject("Manager", false, typeof(Manager));
        GameObject controls = manager.GetComponent<Manager>().AirplaneControls;
        NewChild(controls, "SwitchR", typeof(SingleControlManager_Selector));
        NewChild(controls, "SwitchL", typeof(SingleControlManager_Selector));
        GameObject timer = NewChild(controls, "MissionTimer", typeof(AudioSource), typeof(UILabel), typeof(MissionTimer));
        timer.GetComponent<MissionTimer>().timeLabel = timer.GetComponent<UILabel>();
        timer.SetActive(false);
        NewChild(controls, "TimeButton", typeof(SingleControlManager_Hider));
        NewChild(controls, "MeteoButton", typeof(SingleControlManager_Hider));
        KeyBinders(controls);
        foreach (Type service in Services)
            manager.AddComponent(service);
        manager.SetActive(true);
    }

    /// <summary>
    /// The keyboard's bindings, kept only where the game takes keyboard input (OnlyStandAlone): the
    /// Keys menu's actions on the InputManager, beside the controls, and those on a panel's controls
    /// on that panel, whose copy the level shows: the engine switches on panel 1, the gear repairs
    /// on panel 2, the APU, doors, fuel transfer and dumps on panel 4 (the autopilot knobs' on panel
    /// 3 are made with the knobs, AutopilotKnobs).
    /// </summary>
    static void KeyBinders(GameObject controls)
    {
        NewKeyBinder(controls,
            Key("KeyThrottleUp", KeyMapping.KeyMappingType.Throotle, 0.5f), Key("KeyThrottleDown", KeyMapping.KeyMappingType.Throotle, -0.5f),
            Key("KeyFlapsUp", KeyMapping.KeyMappingType.Flap, -1f), Key("KeyFlapsDown", KeyMapping.KeyMappingType.Flap, 1f),
            Key("KeyGear", KeyMapping.KeyMappingType.Gear, 0f), Key("KeyBrake", KeyMapping.KeyMappingType.Brake, 0f),
            Key("KeyRudderLeft", KeyMapping.KeyMappingType.Rudder, -0.5f), Key("KeyRudderRight", KeyMapping.KeyMappingType.Rudder, 0.5f));
        Transform panel1 = ((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel1")).transform;
        if (panel1.Find("KeyBinder") != null)
            return; // the panel's prefab holds them since an earlier load
        KeyMapping[] switches = new KeyMapping[AircraftEngines];
        for (int i = 0; i < AircraftEngines; i++)
        {
            switches[i] = Key("KeyEngineSwitch" + (i + 1), KeyMapping.KeyMappingType.Switch, 0f);
            switches[i].target = panel1.Find("EngineSwitch/EngineSwitch" + (i + 1)).gameObject;
            switches[i].target.AddComponent<BoxCollider>();
        }
        NewKeyBinder(panel1.gameObject, switches);
        Transform panel2 = ((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel2")).transform;
        NewKeyBinder(panel2.gameObject, Key("KeyGearFront", Switch, panel2, "GearSwitch/RepairFront"), Key("KeyGearLeft", Switch, panel2, "GearSwitch/RepairLeft"), Key("KeyGearRight", Switch, panel2, "GearSwitch/RepairRight"));
        Transform panel4 = ((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel4")).transform;
        NewKeyBinder(panel4.gameObject, Key("KeyAPU", Switch, panel4, "APU"), Key("KeyOptionA", Switch, panel4, "Nose"), Key("KeyOptionB", Switch, panel4, "Pedana"),
            Key("KeyFuelJetL", Switch, panel4, "DefuelLeft"), Key("KeyFuelJetR", Switch, panel4, "DefuelRight"),
            Key("KeyFuelMoveL", KeyMapping.KeyMappingType.Button, panel4, "MoveFuel/MoveFuelLeft"), Key("KeyFuelMoveR", KeyMapping.KeyMappingType.Button, panel4, "MoveFuel/MoveFuelRight"));
    }

    const KeyMapping.KeyMappingType Switch = KeyMapping.KeyMappingType.Switch;

    /// <summary>A key on a control of a panel's prefab; a switch's help label sits at the control's BoxCollider.</summary>
    static KeyMapping Key(string action, KeyMapping.KeyMappingType type, Transform panel, string control)
    {
        KeyMapping key = Key(action, type, 0f);
        key.target = panel.Find(control).gameObject;
        if (type == Switch)
            key.target.AddComponent<BoxCollider>();
        return key;
    }

    static KeyMapping Key(string action, KeyMapping.KeyMappingType type, float value)
    {
        return new KeyMapping { KeyCodeString = action, MapType = type, value = value };
    }

    static void NewKeyBinder(GameObject parent, params KeyMapping[] mappings)
    {
        GameObject go = FrameLoop.CreateSceneObject("KeyBinder", false, typeof(OnlyStandAlone), typeof(KeyBinder));
        KeyBinder binder = go.GetComponent<KeyBinder>();
        binder.keyMapping = mappings;
        binder.HelpLabelReference.AddComponent<UILabel>();
        binder.HelpLabelReference.AddComponent<UIAnchor>();
        binder.HelpLabelReference.SetActive(false);
        go.transform.parent = parent.transform;
        go.SetActive(true);
    }

    // Made inactive and put under its parent before it is activated, so that it wakes with its parent.
    static GameObject NewChild(GameObject parent, string name, params Type[] components)
    {
        GameObject go = FrameLoop.CreateSceneObject(name, false, components);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        return go;
    }

    /// <summary>A control with the hints its Evidence shows, hidden.</summary>
    static GameObject Hinted(GameObject control, params string[] hints)
    {
        GameObject evidence = NewChild(control, "Evidence");
        foreach (string hint in hints)
            NewChild(evidence, hint).SetActive(false);
        return control;
    }

    /// <summary>A prefab: built inactive, so that nothing on it wakes until a copy is made.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        return FrameLoop.CreateSceneObject(name, false, components);
    }

    /// <summary>The level prefab of the last load, released when the next load registers its own.</summary>
    static GameObject levelPrefab;

    /// <summary>
    /// The chosen level's prefab at each load; the rest once a run, as the engine holds a project's
    /// prefabs once (a reset of the frame loop clears them).
    /// </summary>
    static void RegisterLevelPrefabs()
    {
        string level = Master.currentPlayBox.SelectedLevelName;
        if (levelPrefab)
            UnityEngine.Object.DestroyImmediate(levelPrefab);
        // Its inspector references stay unset (Ocean, missionTimer), as on the game's level prefabs.
        levelPrefab = new GameObject(level);
        levelPrefab.SetActive(false);
        Level levelScript = (Level)levelPrefab.AddComponent(LevelClass ?? typeof(Level).Assembly.GetType(level));
        // Start values as the level prefabs hold them: engines running (the engine-start tutorial
        // turns them off itself) and the gear down on the levels that start on a runway
        // (setOverTakeoffTag); the catalogue plays set their own.
        levelScript.StartEngineState = Engine.EngineState.Started;
        // The height of an in-flight start over the start coordinates (setForFly(), EL_Mission0003),
        // above the sea; a runway or catalogue start puts the aircraft where it belongs.
        levelScript.StartY = 1000f;
        if (Array.IndexOf(RunwayStartLevels, level) >= 0)
            levelScript.StartCarrello = eGearState.DOWN;
        Resources.Register("Levels/" + level, levelPrefab);
        if (Resources.Load("Aircrafts/Shared/Controls_Panel0") != null)
            return;

        for (int i = 0; i < 6; i++)
            Resources.Register("Aircrafts/Shared/Controls_Panel" + i, Prefab("Controls_Panel" + i));
        // Panel 1 holds the engine switches, grouped under the control the lessons point at.
        GameObject panel1 = (GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel1");
        GameObject engineSwitches = Hinted(NewChild(panel1, "EngineSwitch", typeof(SingleControlManager)), "click0");
        for (int i = 0; i < AircraftEngines; i++)
            NewChild(engineSwitches, "EngineSwitch" + (i + 1), typeof(SingleControlManager_Switch)).GetComponent<SingleControlManager_Switch>().engine = i;
        AutopilotKnobs((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel3"));
        // Panel 4 holds the APU and anti-ice switches, panel 2 the gear switch with a repair button for each side.
        GameObject panel4 = (GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel4");
        Hinted(NewChild(panel4, "APU", typeof(SingleControlManager_Switch)), "click0").GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.Apu;
        Hinted(NewChild(panel4, "AntiICE", typeof(SingleControlManager_Switch)), "click0").GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.AntiIce;
        GameObject gearSwitch = Hinted(NewChild((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel2"), "GearSwitch", typeof(SingleControlManager_Switch)), "click0", "clickr");
        gearSwitch.GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.Gear;
        foreach (DamagesManager.GearInvolved side in new[] { DamagesManager.GearInvolved.Front, DamagesManager.GearInvolved.Right, DamagesManager.GearInvolved.Left })
            NewChild(gearSwitch, "Repair" + side, typeof(SingleControlManager_GearRepair)).GetComponent<SingleControlManager_GearRepair>().gear = side;
        // Panel 4 also holds the RN123's nose and ramp doors, the fuel transfer, one side for each
        // direction, and the fuel dumps.
        Hinted(NewChild(panel4, "Nose", typeof(SingleControlManager_Switch)), "click0").GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.OptionA;
        Hinted(NewChild(panel4, "Pedana", typeof(SingleControlManager_Switch)), "click0").GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.OptionB;
        GameObject moveFuel = Hinted(NewChild(panel4, "MoveFuel", typeof(SingleControlManager)), "down");
        NewChild(moveFuel, "MoveFuelLeft", typeof(SingleControlManager_FuelMove)).GetComponent<SingleControlManager_FuelMove>().value = -1f;
        NewChild(moveFuel, "MoveFuelRight", typeof(SingleControlManager_FuelMove)).GetComponent<SingleControlManager_FuelMove>().value = 1f;
        NewChild(panel4, "DefuelLeft", typeof(SingleControlManager_Switch)).GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.DefuelLeft;
        NewChild(panel4, "DefuelRight", typeof(SingleControlManager_Switch)).GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.DefuelRight;
        MissionControls();
        LcdPanels();
        // The notices shown outside the missions' steps: the gear key's and gear switch's above the gear speed.
        Resources.Register("Tutorials/Tutorial_GenericInfo", Hinted(Prefab("Tutorial_GenericInfo", typeof(SingleControlManager)), "GearLimit"));
        // The campaign lessons' pointers, with the hints their steps show, and the flight path they draw.
        Resources.Register("Tutorials/Tutorial_Direction", Prefab("Tutorial_Direction", typeof(SingleControlManager)));
        Resources.Register("Tutorials/Tutorial_Engine_Start", Prefab("Tutorial_Engine_Start", typeof(SingleControlManager)));
        GameObject rollAndPitch = Prefab("Tutorial_Roll_And_Pitch", typeof(SingleControlManager));
        GameObject hints = NewChild(rollAndPitch, "Evidence");
        NewChild(hints, "pitch_help").SetActive(false);
        NewChild(hints, "rotate_help").SetActive(false);
        Resources.Register("Tutorials/Tutorial_Roll_And_Pitch", rollAndPitch);
        Resources.Register("Scene/NavigationManagerTutorial", Prefab("NavigationManagerTutorial"));
        RegisterChallengePrefabs();
        RegisterMissionPrefabs();
        // The weather effects follow the aircraft below the clouds.
        foreach (string effect in new[] { "Rain", "Storm", "Snow" })
            Resources.Register("Scene/" + effect, Prefab(effect, typeof(ParticleSystem), typeof(AudioSource), typeof(RainFollow)));

        foreach (string model in AircraftsData.Aircraft.Keys)
        {
            GameObject aircraft = AircraftPrefab(model);
            GameObject cockpit = Prefab(model + "_Cockpit", typeof(CockpitModelReference));
            cockpit.GetComponent<CockpitModelReference>().animatedModel.AddComponent<Animation>();
            foreach (string suffix in new[] { "", "_HD", "_SD", "_LOW" })
            {
                Resources.Register("aircrafts/" + model + "_Aircraft" + suffix, aircraft);
                Resources.Register("aircrafts/" + model + "_Cockpit" + suffix, cockpit);
            }
            Resources.Register("aircrafts/" + model + "_Shadow", Prefab(model + "_Shadow", typeof(ShadowFollow)));
            Resources.Register("aircrafts/" + model + "_CockpitInstrument", InstrumentPanel(model, aircraft));
        }
    }

    /// <summary>
    /// The aircraft as its prefab holds it: the model's Aircraft class over a Rigidbody, its engines
    /// under the engine manager (two reverser doors a side each), four wheels with their effects, the
    /// model with its animations, the wreck holding the crash target, the sounds and the trails.
    /// </summary>
    static GameObject AircraftPrefab(string model)
    {
        Type type = typeof(Aircraft).Assembly.GetType("Aircraft_" + model) ?? typeof(Aircraft);
        GameObject go = Prefab(model + "_Aircraft", typeof(Rigidbody), type);
        Aircraft aircraft = (Aircraft)go.GetComponent(type);
        Rigidbody body = go.GetComponent<Rigidbody>();
        body.mass = 50000f;
        UnityEngine.Object.DestroyImmediate(aircraft.RigidBody.gameObject);
        aircraft.RigidBody = body;
        // Thrust of all engines at full power, N: at half power it holds 160 m/s in level flight
        // against the drag of the base class's flap bands (95 to 160). The models that read their
        // drag from an array hold those figures there, as an inspector would set them: the arrays'
        // defaults are an eighth of that, which leaves those models unable to slow down to land.
        aircraft.MaxPower = 1200000f;
        // The RU145, the supersonic model, at mission 0505's start (685 m up, flaps 40: drag figure 19)
        // meets 514.444² x 19 x 0.2 + 10000 / 514.444 = 1.006 MN of drag at the 1000 kt its speed step
        // asks, and below AltTang (10000 m) it has 0.8 + 0.2 x 685 / 10000 = 0.814 of its thrust: 1.236 MN
        // holds 1000 kt there. 1.3 MN takes it to 527.6 m/s, past 1000 kt within about a minute from 160 m/s.
        if (type == typeof(Aircraft_RU145)) aircraft.MaxPower = 1300000f;
        System.Reflection.FieldInfo drag = type.GetField("CoefficienteAerodinamicitaPerFlaps");
        if (drag != null) drag.SetValue(aircraft, new float[] { 95f, 100f, 120f, 140f, 160f });
        // The microburst below the clouds of a stormy weather (Aircraft.UpdateVolo) moves it down by an
        // effect eased, at each 0.02 s step, toward MicroBurstForce * risk * Random(0, 1) * dt with the
        // chance risk, else toward MicroBurstForce * Random(-0.4, 0.3) * dt; at the thunderstorm's risk
        // 0.2 it settles about 0.02 * MicroBurstForce * dt: 4 m/s down, in gusts up to 10 to 15 m/s.
        aircraft.MicroBurstForce = 10000f;
        // Pitch rate change per second of full stick on the ground (VelocityChange), rad/s.
        aircraft.TakeOffTorque = 0.2f;
        // Wheel brakes: at idle each main wheel's brake torque is (10 + 0.35/v²) x 0.75 (spoilers in)
        // x (1 - 0.85 x tank ratio) x GearBrake x 1e-9 N m; on the two main wheels' 0.5 m radius,
        // at half tank, 8.7e12 gives 2 x 7.5 x 0.575 x 8700 / 0.5 = 150 kN, 3 m/s² on the 50 t: an
        // airliner's medium autobrake, which stops a landing roll without reversers on a long runway.
        aircraft.GearBrake = 8.7e12f;
        aircraft.steeringCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(100f, 0.1f));

        Transform engines = aircraft.goEngineManager.transform;
        aircraft.InversorsPositive = new Transform[2 * AircraftEngines];
        aircraft.InversorsNegative = new Transform[2 * AircraftEngines];
        for (int i = 0; i < AircraftEngines; i++)
        {
            Engine engine = NewChild(engines.gameObject, "Engine" + (i + 1), typeof(Engine)).GetComponent<Engine>();
            engine.fireEffect = NewChild(engine.gameObject, "Fire");
            engine.fireEffect.SetActive(false);
            for (int j = 0; j < 2; j++)
            {
                aircraft.InversorsPositive[2 * i + j] = NewChild(engine.gameObject, "InversorPositive" + j).transform;
                aircraft.InversorsNegative[2 * i + j] = NewChild(engine.gameObject, "InversorNegative" + j).transform;
            }
        }

        // The nose wheel carries about a tenth of the weight, each main wheel about a third.
        // The figures hold the bare 50 t; each model's wheels carry its full load, the set-up's full
        // passengers (70 kg each) and cargo (Level_FlightSimulator): the springs go times its fully
        // loaded mass over 50 t, f = (50 t + maxPax x 70 kg + maxKgLoad) / 50 t, 300.35 / 50 = 6.0 on
        // the RN123 (0605's 300 t), 182.5 / 50 = 3.65 on the R380JM, 116.1 / 50 = 2.3 on the R340, 1.04
        // on the RBJ30, so that fully loaded it settles 0.05 m past the springs' rest as the bare 50 t
        // on the base figures, its wheels' centres 0.6 m up. The dampers go times f^(3/4), 3.8 on the
        // RN123: the damping ratio c / 2 sqrt(k m) stays within f^(1/4) (1.57) of the bare 50 t's on
        // the base figures, above it bare and below it fully loaded; times f, the nose wheel's damper
        // would outrun the 0.02 s step on the bare body (it chatters), times sqrt(f) the full load
        // bounces for seconds.
        AircraftsData.AircraftData data = AircraftsData.Aircraft[model];
        float f = (body.mass + data.maxPax * 70f + data.maxKgLoad) / body.mass;
        float damping = Mathf.Pow(f, 0.75f);
        aircraft.goWheelFront = Wheel(go, "WheelFront", new Vector3(0f, -2f, 8f), 1000000f * f, 120000f * damping);
        aircraft.goWheelBack = Wheel(go, "WheelBack", new Vector3(0f, -2f, -1f), 3000000f * f, 200000f * damping);
        aircraft.goWheelLeft = Wheel(go, "WheelLeft", new Vector3(-3f, -2f, -1f), 3000000f * f, 200000f * damping);
        aircraft.goWheelRight = Wheel(go, "WheelRight", new Vector3(3f, -2f, -1f), 3000000f * f, 200000f * damping);

        aircraft.goSpoilersx = new[] { NewChild(go, "Spoiler") };
        aircraft.goModel.AddComponent<Animation>();
        aircraft.goModelDestroyed.AddComponent<AircraftBrokeManager>();
        aircraft.crashLookTarget.transform.parent = aircraft.goModelDestroyed.transform;
        aircraft.goSplash.AddComponent<EllipsoidParticleEmitter>();
        aircraft.goWingDxTrailRenderer.AddComponent<TrailRenderer>();
        aircraft.goWingSxTrailRenderer.AddComponent<TrailRenderer>();
        foreach (GameObject audio in new[] { aircraft.goAudioCrash, aircraft.goAudioExplosion, aircraft.goAudioTurbina, aircraft.goAudioGear, aircraft.goAudioAlarm, aircraft.goAudioWings, aircraft.goAudioFlap_Start, aircraft.goAudioFlap_Loop, aircraft.goAudioFlap_End })
            audio.AddComponent<AudioSource>();
        Aircraft_RN123 rn123 = aircraft as Aircraft_RN123;
        if (rn123 != null)
            foreach (GameObject audio in new[] { rn123.goAudioNose_Start, rn123.goAudioNose_Loop, rn123.goAudioNose_End, rn123.goAudioPedana_Start, rn123.goAudioPedana_Loop, rn123.goAudioPedana_End })
                audio.AddComponent<AudioSource>();
        foreach (DefuelEffect defuel in new[] { aircraft.fuelManager.leftDefuel, aircraft.fuelManager.rightDefuel })
        {
            defuel.gameObject.AddComponent<TrailRenderer>();
            defuel.gameObject.AddComponent<AudioSource>();
        }

        // The hull's colliders reach down to 1 m above the wheels' centres, which stay above the ground
        // while a wheel touches it, and end 2 m past the nose wheel and 4 m behind the main wheels: at
        // any attitude and suspension travel of a landing on the wheels (to 26° nose down, 14° nose up;
        // the wings' tips to 9° of bank) only a landing without the wheels, or a tail strike, touches
        // the ground: the physical one and the trigger whose contacts Collisione reads. The nose's trigger meets hoops and zones.
        // The physical one holds the wings too, 34 m across, so that the body rolls as hard as an airliner.
        BoxCollider wings = Hull(NewChild(go, "Colliders_Physic"), false).gameObject.AddComponent<BoxCollider>();
        wings.center = new Vector3(0f, 0.5f, 1f);
        wings.size = new Vector3(34f, 0.5f, 5f);
        Hull(NewChild(go, "Colliders_Trigger", typeof(Collisione)), true);
        GameObject nose = NewChild(go, "NoseTrigger");
        nose.transform.localPosition = new Vector3(0f, 0f, 10f);
        BoxCollider noseBox = Hull(nose, true);
        noseBox.center = Vector3.zero;
        noseBox.size = new Vector3(2f, 2f, 2f);
        NewChild(go, "TailCamera", typeof(AircraftCamera));
        return go;
    }

    static BoxCollider Hull(GameObject go, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 0.5f, 2.5f);
        box.size = new Vector3(4f, 3f, 15f);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The cockpit's instrument panel: the speed and altitude needles, the compass with the bearing
    /// to the target and the ILS heading, the master alarm and the alarm lights; the aircraft holds
    /// the artificial horizon, which its attitude turns, and the sonic boom under Audios; the boom and
    /// the stall alarm get silent clips, so that they play.
    /// </summary>
    static GameObject InstrumentPanel(string model, GameObject aircraft)
    {
        GameObject panel = Prefab(model + "_CockpitInstrument", typeof(GUI_Alarm_Manager));
        NewChild(panel, "AnalogicSpeed", typeof(AnalogicSpeed));
        NewChild(panel, "AnalogicAlt", typeof(AnalogicAlt));
        NewChild(panel, "Compass", typeof(GUI_Compass));
        NewChild(panel, "CompassTarget", typeof(UISprite), typeof(GUI_Compass_Target));
        NewChild(panel, "CompassTargetHeading", typeof(UISprite), typeof(GUI_Compass_Target_Heading));
        NewChild(panel, "CompassTargetHeadingLabel", typeof(UILabel), typeof(GUI_Compass_Target_Heading_Label));
        foreach (Type alarm in new[] { typeof(GUI_Alarm_Manager_Led), typeof(GUI_Alarm_ASM), typeof(GUI_Alarm_FlapMoving), typeof(GUI_Alarm_Fuel), typeof(GUI_Alarm_Fuel), typeof(GUI_Alarm_Fuel) })
        {
            GUI_Alarm_Base light = (GUI_Alarm_Base)NewChild(panel, alarm.Name, typeof(UISprite), alarm).GetComponent(alarm);
            light.offColor = Color.black;
            light.onColor = Color.red;
        }
        GUI_Alarm_Fuel[] fuel = panel.GetComponentsInChildren<GUI_Alarm_Fuel>(true);
        for (int i = 0; i < fuel.Length; i++)
            fuel[i].alarmType = (GUI_Alarm_Fuel.AlarmType)i;

        NewChild(aircraft, "ArtificialHorizont", typeof(ArtificialHorizont));
        GameObject boom = NewChild(NewChild(aircraft, "Audios"), "Audio_sonicboom", typeof(AudioSource), typeof(SonicBoom));
        boom.GetComponent<AudioSource>().clip = AudioClip.Create("sonicboom", 44100, 1, 44100, false);
        aircraft.GetComponent<Aircraft>().goAudioAlarm.GetComponent<AudioSource>().clip = AudioClip.Create("alarm", 44100, 1, 44100, false);
        return panel;
    }

    /// <summary>
    /// The LCD panels that mission 0203's lightning strike turns on, whose second child, hidden, is
    /// the backup of the displays it turns off.
    /// </summary>
    static void LcdPanels()
    {
        GameObject panel2 = (GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel2");
        GameObject panel5 = (GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel5");
        foreach (GameObject lcd in new[] { NewChild(panel5, "00_PFD_LCD_Panel", typeof(SingleControlManager)), NewChild(panel5, "00_ND_LCD_Panel", typeof(SingleControlManager)), NewChild(panel2, "00_LCD_Panel", typeof(SingleControlManager)) })
        {
            NewChild(lcd, "Display");
            NewChild(lcd, "Backup").SetActive(false);
        }
    }

    /// <summary>
    /// The autopilot panel's knobs, one for each mode, named after it, with the hints to turn and to press it,
    /// and the Keys menu's keys that turn them (KeyAuto{mode}Up, Down) and press them (On), on the panel.
    /// </summary>
    static void AutopilotKnobs(GameObject panel)
    {
        // Each mode's step, in the units the cockpit shows (a knot, a degree, 100 ft, 100 ft/min), and the
        // knob's turn for it in degrees.
        float[,] steps = { { StateManager.meterToKnotDivision, 1f }, { 1f, 1f }, { 100f * StateManager.meterToFeetDivision, 10f }, { 100f * StateManager.meterToFeetDivision / 60f, 10f } };
        KeyMapping[] keys = new KeyMapping[3 * steps.GetLength(0)];
        int i = 0;
        foreach (GUI_AutopilotRotor.AutopilotMode mode in Enum.GetValues(typeof(GUI_AutopilotRotor.AutopilotMode)))
        {
            GUI_AutopilotRotor knob = Hinted(NewChild(panel, mode.ToString(), typeof(GUI_AutopilotRotor), typeof(SingleControlManager)), "rotation", "click0").GetComponent<GUI_AutopilotRotor>();
            knob.mode = mode;
            knob.step = steps[(int)mode, 0];
            knob.valuePerDegree = knob.step / steps[(int)mode, 1];
            // 45° a second: 45 kt or degrees, 450 ft or ft/min a second, sped up the longer it is held (KeyBinder).
            foreach (KeyMapping key in new[] { Key("KeyAuto" + mode + "Up", KeyMapping.KeyMappingType.Rotor, 45f), Key("KeyAuto" + mode + "Down", KeyMapping.KeyMappingType.Rotor, -45f), Key("KeyAuto" + mode + "On", KeyMapping.KeyMappingType.Rotor, 0f) })
            {
                key.target = knob.gameObject;
                keys[i++] = key;
            }
        }
        NewKeyBinder(panel, keys);
    }

    /// <summary>
    /// The other controls the missions' steps point at or turn off, "{panel}_{name}", each with the hints they
    /// show; the steps read the aircraft and the InputManager, not these controls.
    /// </summary>
    static void MissionControls()
    {
        // The throttle levers: the power and, pulled past idle, the reversers.
        foreach (string panel in new[] { "0", "2" })
            Hinted(NewChild((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel" + panel), "Throttle", typeof(SingleControlManager_Throttle)), "up", "down");
        // The spoiler buttons, held, panel 0's with a gear switch as panel 2's; the flap lever and the rudder slider, dragged.
        GameObject panel2 = (GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel2");
        GameObject gearAndAirbrake = Hinted(NewChild((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel0"), "Gear_And_AirBrakeBR", typeof(SingleControlManager_Airbrake)), "brake");
        NewChild(gearAndAirbrake, "GearSwitch", typeof(SingleControlManager_Switch)).GetComponent<SingleControlManager_Switch>().function = SingleControlManager_Switch.Function.Gear;
        Hinted(NewChild(panel2, "SimpleBrakeBR", typeof(SingleControlManager_Airbrake)), "down");
        Hinted(NewChild(panel2, "Flaps", typeof(SingleControlManager_Flaps)), "down", "up");
        Hinted(NewChild(panel2, "Rudder", typeof(SingleControlManager_Rudder)), "slider");
        string[][] controls =
        {
            new[] { "1", "Engine3", "down" },
            new[] { "2", "PFD_Label_Speed", "pulse" },
            new[] { "4", "FuelPanel", "EvidenceQty", "EvidenceAsy", "EvidencePsiLeft" },
            // The displays that mission 0203's lightning strike turns off.
            new[] { "0", "Radar", "Radar" },
            new[] { "0", "Speed", "Value" },
            new[] { "0", "Altitude", "Value" },
            new[] { "2", "01_HorizontalDisplay" },
            new[] { "2", "01_MaskAndInfo" },
            new[] { "5", "01_ND_Radar" },
            new[] { "5", "02_ND_MaskAndInfo", "Evidence", "EvidenceWind" },
            new[] { "5", "01_PFD_HorizontalDisplay" },
            new[] { "5", "02_PFD_MaskAndInfo" },
        };
        foreach (string[] control in controls)
            Hinted(NewChild((GameObject)Resources.Load("Aircrafts/Shared/Controls_Panel" + control[0]), control[1], typeof(SingleControlManager)), control[2..]);
    }

    /// <summary>
    /// The in-flight view's editors, off until it opens them: the weather editor with its eight
    /// preset buttons (background "Sfondo" and icon "MeteoSprite"), the wind force and direction
    /// dials and the current weather icon; the time editor with its clock dial.
    /// </summary>
    static void InGameEditors(MenuViewInGame view)
    {
        UnityEngine.Object.DestroyImmediate(view.MeteoEditor);
        UnityEngine.Object.DestroyImmediate(view.TimeEditor);
        InGameMeteoEditor meteo = EditorOf<InGameMeteoEditor>(view, "MeteoEditor");
        view.MeteoEditor = meteo.gameObject;
        UnityEngine.Object.DestroyImmediate(meteo.InGameView.gameObject);
        meteo.InGameView = view;
        meteo.CurrentWeatherSprite.gameObject.AddComponent<UISprite>();
        meteo.MeteoButtonHandle = new Transform[8];
        for (int i = 0; i < meteo.MeteoButtonHandle.Length; i++)
        {
            MeteoEditorSelectMeteo button = Child(meteo.gameObject, "Meteo" + i).AddComponent<MeteoEditorSelectMeteo>();
            button.MeteoEditor = meteo;
            button.meteoIndex = i;
            Child(button.gameObject, "Sfondo").AddComponent<UISprite>();
            Child(button.gameObject, "MeteoSprite").AddComponent<UISprite>();
            meteo.MeteoButtonHandle[i] = button.transform;
        }
        MeteoEditorWindForceRotor force = Child(meteo.gameObject, "WindForceRotor").AddComponent<MeteoEditorWindForceRotor>();
        force.editor = meteo;
        force.sprite = force.gameObject.AddComponent<UISprite>();
        MeteoEditorWindRotor direction = Child(meteo.gameObject, "WindRotor").AddComponent<MeteoEditorWindRotor>();
        direction.editor = meteo;
        direction.pivot = Child(direction.gameObject, "Pivot").transform;

        InGameTimeEditor time = EditorOf<InGameTimeEditor>(view, "TimeEditor");
        view.TimeEditor = time.gameObject;
        UnityEngine.Object.DestroyImmediate(time.InGameView.gameObject);
        time.InGameView = view;
        Child(time.gameObject, "TimeRotor").AddComponent<TimeEditorRotor>().editor = time;
    }

    static T EditorOf<T>(MenuView view, string name) where T : Component
    {
        GameObject go = FrameLoop.CreateSceneObject(name, false, typeof(T));
        go.transform.parent = view.transform;
        return go.GetComponent<T>();
    }

    /// <summary>A wheel whose suspension (spring N/m, damper N s/m) holds its share of the aircraft's weight.</summary>
    static GameObject Wheel(GameObject aircraft, string name, Vector3 position, float spring, float damper)
    {
        GameObject go = NewChild(aircraft, name, typeof(WheelCollider), typeof(AudioSource));
        go.transform.localPosition = position;
        go.GetComponent<WheelCollider>().suspensionSpring = new JointSpring { spring = spring, damper = damper, targetPosition = 0.5f };
        Wheel wheel = go.AddComponent<Wheel>();
        wheel.wheelCollider = go.GetComponent<WheelCollider>();
        wheel.WheelMesh = NewChild(go, "WheelMesh").transform;
        wheel.WheelRadius = wheel.wheelCollider.radius;
        NewChild(go, "SmokeEffect", typeof(ParticleSystem));
        NewChild(go, "TerrianEffect", typeof(ParticleSystem), typeof(AudioSource));
        return go;
    }
}
