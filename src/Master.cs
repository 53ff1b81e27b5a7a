/*
 * Holds the game's global state in static fields and keeps settings in PlayerPrefs. The static
 * constructor runs once, on first access. It detects a tablet screen, normalizes the language,
 * migrates saved data when the stored version differs from the build, and loads purchases. It then
 * sets up cultures, store items and preferences, in that order. Property setters write to
 * PlayerPrefs only when the value actually changes; CameraView also updates the active level, and
 * Paused also raises an event. ResetPrefs wipes saved data but keeps the language, the user id and
 * the purchases, and other helpers compute pilot rank, report achievements, find child objects and
 * format times.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Linq;
using System.Globalization;
/// <summary>
/// game master class
/// </summary>
public class Master {

    /// <summary>
    /// the common product string
    /// </summary>
	public const string PRODUCT_BASE_STRING = "it.cyvavan.extremelandings.";


    public static string Product = "EL";
    /// <summary>
    /// lite or pro
    /// </summary>
    public static bool LiteVersion = false;

    /// <summary>
    /// ads enabled or not (pro aquired/lite purchased product)
    /// </summary>
    public static bool Ads = false;

    /// <summary>
    /// unlock all option is enabled
    /// </summary>
    public static bool UnlockAll = false;

    /// <summary>
    /// the target market
    /// </summary>
    public static eMarket Market = eMarket.GOOGLE;
    /// <summary>
    /// this bundle haas asset bundle support = true
    /// </summary>
    public static bool hasAssetBundle = false;

    /// <summary>
    /// multiCamera build
    /// </summary>
    public static bool MultiCamera = false;

    /// <summary>
    /// Compared with each new pilot title by newThrophy, so it must be assigned before that call.
    /// </summary>
    public static bool EngineStartedAtFlightSimulator = false;
    public static bool Replay;

    public static string ActiveMenu = string.Empty;

    public static eGameState GameState = eGameState.MENU;

    public static string SelectedSceneName = "level1";

    public static PlayBox currentPlayBox = null;

    public static bool AutoStartNext = false;

    public static UserStat LastUserStat;

    public static string MainMenuLevelName = "menu";

    public static string CampaignScenario = "FirstFlight";
    public static string FreeFlightScenario = "Flight_Simulator";

    public static GameObject MenuInGame = null;

    public static GameObject MapInGame = null;

    public static string SearchPublisher = string.Empty;

  

    private static string serverip = string.Empty, username = "PILOT1";

    public static string Aircraft = "R340";
    public static string ShowedAircraft = "R340";

    private static bool paused = false;

    /// <summary>
    /// Raised by OnPausedChanged with a null sender, and only when Paused actually changes.
    /// </summary>
    public static event EventHandler PausedChanged;


    /// <summary>
    /// Backing field for CameraView; LoadPrefs fills it from the "CameraView" preference.
    /// </summary>
    private static int cameraView = 0;

    /// <summary>
    /// Reads a per-aircraft key built from the current Aircraft value, defaulting to 0. This is
    /// separate from the global "FlightSimulatorFailureProbability" key that LoadPrefs seeds.
    /// </summary>
    public static int FlightSimulatorFailureProbability {
        get { 
            return PlayerPrefs.GetInt("AircraftSetup_Damage"+Aircraft, 0);
        }
    
    }

    /// <summary>
    /// SysCulture is always en-US; AppCulture follows the device language. Both are set by
    /// initCulture.
    /// </summary>
    public static CultureInfo SysCulture;
    public static CultureInfo AppCulture;

    public static string CurrentLanguage = "english";

    public static Texture LoadingTexture = null;

    public static bool IntroMusicPlayed = false;

    public static Texture blurTexture=null;

    public static bool InputKeyboard = false;
    public static bool IsMobile = false;

    public static List<StoreItem> StoreItems;

    /// <summary>
    /// Snapshot of Ads taken in the static constructor after purchases are processed and before
    /// LoadPrefs runs.
    /// </summary>
    public static bool OriginalAds=false;

    /// <summary>
    /// Replaces PurchasedItems with a fixed list of full product ids and discards anything loaded
    /// from preferences; the static constructor and ResetPrefs call it for non-lite builds.
    /// </summary>
    public static void IncludeAllProduct()
    {
        PurchasedItems = new List<string>();
        PurchasedItems.Add("it.cyvavan.extremelandings.product1_2_3_4_6_7_8_9");
        PurchasedItems.Add("it.cyvavan.extremelandings.scenario5");
        PurchasedItems.Add("it.cyvavan.extremelandings.product_380");
        PurchasedItems.Add("it.cyvavan.extremelandings.product_138");
        PurchasedItems.Add("it.cyvavan.extremelandings.product_47");
        PurchasedItems.Add("it.cyvavan.extremelandings.product_77");

    }

    /// <summary>
    /// Built in the static constructor by splitting the saved semicolon-separated string. An empty
    /// saved value yields a list holding one empty string, which later loops skip or tolerate.
    /// </summary>
    public static List<string> PurchasedItems;

    public static string ProductName
    {
        get
        {
            return (LiteVersion) ? "EXTREME LANDINGS" : "EXTREME LANDINGS PRO";
        }
    }

    /// <summary>
    /// Only the MAC and WIN markets count as standalone.
    /// </summary>
    public static bool IsStandalone
    {
        get
        {
            return (Market == eMarket.MAC || Market == eMarket.WIN);
        }
    }
    public static string BundleIdentifier
    {
        get
        {
            return (LiteVersion)?"it.cyvavan.extremelanding":"it.cyvavan.extremelandingspro";
        }
    }


    /// <summary>
    /// Chooses a store page by edition and market. Any market not listed, including WIN, falls back
    /// to a generic web page.
    /// </summary>
    public static string MarketUrl
    {
        get
        {
			if (LiteVersion) {
				switch (Market) {
				case eMarket.MAC:
					return "http://itunes.apple.com/app/idLITE_MAC_APP_ID";
				case eMarket.APPLE:
					return "http://itunes.apple.com/app/idLITE_IOS_APP_ID";
				case eMarket.GOOGLE:
					return "https://play.google.com/store/apps/details?id=it.cyvavan.extremelandings";
				case eMarket.AMAZON:
					return "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.extremelandings";
				default:
					return "http://www.game-studio.example";
				}
			} else {
				switch (Market) {
				case eMarket.MAC:
					return "http://itunes.apple.com/app/idPRO_MAC_APP_ID";
				case eMarket.APPLE:
					return "http://itunes.apple.com/app/idPRO_IOS_APP_ID";
				case eMarket.GOOGLE:
					return "https://play.google.com/store/apps/details?id=it.cyvavan.extremelandingspro";
				case eMarket.AMAZON:
					return "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.extremelandingspro";
				default:
					return "http://www.game-studio.example";
				}
			}
        }
    }



    //used to ensure that static constructor is called
    public static void ensureInit() {
	}

	/// <summary>
	/// The order matters: language must be set before Localization is used, the version migration
	/// runs before the new version is stored, purchases are loaded before Ads is snapshotted into
	/// OriginalAds, and LoadStoreItems runs before LoadPrefs.
	/// </summary>
	static Master() 
	{
        UnityEngine.Debug.Log("is Tablet:" + (IsTablet = calculateTablet()) + " - Width:" + Screen.width + " dpi:" + Screen.dpi);

        // Clears Unity's downloaded asset cache every time the game starts.
        Caching.CleanCache();

        UnityEngine.Random.seed = System.Environment.TickCount;

        CurrentLanguage = Application.systemLanguage.ToString().ToLower();

        if (CurrentLanguage.Equals("chinesesimplified"))
        {
            CurrentLanguage = "chinese";
        }
        Debug.Log("SYSTEM-LANGUAGE:" + CurrentLanguage);

        // Any language outside the supported set falls back to english, so the Localization
        // lookups always get a known language.
        switch (CurrentLanguage) {

            case "english":
            case "italian":
            case "french":
            case "german":
            case "spanish":
                case "chinese":
            case "russian":
                
                break;
            default:
                CurrentLanguage = "english";
                break;

        }
        PlayerPrefs.SetString("Language", CurrentLanguage);
        Localization.language = CurrentLanguage;


        
        // A missing "Version" key means first run: every aircraft is marked used, and the default
        // aircraft and weather values are saved.
        if (!PlayerPrefs.HasKey("Version"))
        {
            foreach (KeyValuePair<string, AircraftsData.AircraftData> DataPlane in AircraftsData.Aircraft)
            {
                PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + DataPlane.Key, 1);
            }
            PlayerPrefs.SetString("Aircraft", "R340");
            PlayerPrefs.SetString("ShowedAircraft", "R340");

            PlayerPrefs.SetString("weathertime", "day");
            PlayerPrefs.SetFloat("weatherclouds", 0.3f);
            PlayerPrefs.SetFloat("weatherfog", 0f);
            PlayerPrefs.SetFloat("weatherwind", 0f);
          
        }
        else
        {
            string versionCode = PlayerPrefs.GetString("Version", "0.0");

            // On an update from another version, every aircraft except R47 and R77 is marked used,
            // the remote banner is cleared and R380 is shown.
            if (!versionCode.Equals(DynamicBuildCode.VersionCode))
            {
                Debug.LogFormat("Update Version from {0}", versionCode);
                foreach (KeyValuePair<string, AircraftsData.AircraftData> DataPlane in AircraftsData.Aircraft)
                {
                    if (!DataPlane.Key.Equals("R47") && !DataPlane.Key.Equals("R77"))
                    {
                        PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + DataPlane.Key, 1);
                    }
                }
                PlayerPrefs.SetString("Remote_Banner", string.Empty);

                PlayerPrefs.SetString("ShowedAircraft", "R380");

            }


        }
        PlayerPrefs.SetString("Version", DynamicBuildCode.VersionCode);



        PurchasedItems = PlayerPrefs.GetString("PurchasedItems", string.Empty).Split(';').ToList();
        // Non-lite builds replace the loaded list with every product, so any saved purchases are
        // ignored.
        if (!LiteVersion) {
            IncludeAllProduct();
        } 
        foreach (string product in PurchasedItems) {
            Debug.LogFormat("purchased:{0}", product);
            // Skips the empty entry produced by splitting an empty string.
            if (!string.IsNullOrEmpty(product))
                Ads = false;
        }


        initCulture();
        LoadStoreItems();

        OriginalAds = Ads;
        LoadPrefs();
        RW_Main.Init();
		InputKeys.Load();
        if (PlayerPrefs.GetString("ImmersiveMode", "0").Equals("1"))
        {
            ImmersiveMode.AddCurrentActivity();
        }
		
	}

	/// <summary>
	/// A campaign counts as completed when exactly 6 of its missions succeeded, and the count is
	/// capped at 4. Stars are the total challenger stars divided by 90, also capped at 4. For
	/// example, 200 total stars gives 2 stars and the title "pilot_title_star2", which replaces the
	/// rank title. aircraftAquired holds the raw star total.
	/// </summary>
	public static UserStat getUserStat() {
		int scenarioCompleted = 0;
		for (int j = ProductScenarioInformations.getCampaignInformations ().Length, i = 0; i < j; i++) {
			int successCount = MissionSummary.getMissions (i).Where (a => a.success).Count ();
			if (successCount == 6) {
				scenarioCompleted++;
			}
		}

		if (scenarioCompleted > 4) {
			scenarioCompleted = 4;
		}
		int allChallengerStars=ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers());

		int stars = allChallengerStars / 90;
		if (stars > 4) {
			stars = 4;

		}
		UserStat us = new UserStat ();
		us.scenariosCompleted = scenarioCompleted;
		us.starsAcquired = stars;
        us.aircraftAquired = allChallengerStars;
		us.title = Localization.Get ("pilot_title_" + Mathf.Clamp (scenarioCompleted, 0, 4));
		if (stars > 0) {
			us.title = Localization.Get ("pilot_title_star" + stars);
		}

		return us;
	}

	/// <summary>
	/// Reports rank achievements as all or nothing, and star achievements as a percentage of 90,
	/// 180, 270 and 360 total stars. For example, 135 stars gives 100, 75, 50 and 37. Returns the
	/// new stat only when its title differs from LastUserStat. It does not update LastUserStat
	/// itself.
	/// </summary>
	public static UserStat newThrophy() {



		UserStat us = getUserStat ();


		if (Market == eMarket.AMAZON) {

            // On the AMAZON market, progress is reported only for an authenticated local user; the
            // GOOGLE branch reports without that check.
            if (UnityEngine.Social.localUser.authenticated) { 

			    UnityEngine.Social.ReportProgress ("grp.extremelandings.rank1", (us.scenariosCompleted > 0) ? 100 : 0, null);
			    UnityEngine.Social.ReportProgress ("grp.extremelandings.rank2", (us.scenariosCompleted > 1) ? 100 : 0, null);
			    UnityEngine.Social.ReportProgress ("grp.extremelandings.rank3", (us.scenariosCompleted > 2) ? 100 : 0, null);
			    UnityEngine.Social.ReportProgress ("grp.extremelandings.rank4", (us.scenariosCompleted > 3) ? 100 : 0, null);

			    UnityEngine.Social.ReportProgress ("grp.extremelandings.star1", (int)(Mathf.Clamp ((us.aircraftAquired / 90f) * 100f, 0, 100)), null);
			    UnityEngine.Social.ReportProgress ("grp.extremelandings.star2", (int)(Mathf.Clamp ((us.aircraftAquired / 180f) * 100f, 0, 100)), null);
			    UnityEngine.Social.ReportProgress ("grp.extremelandings.star3", (int)(Mathf.Clamp ((us.aircraftAquired / 270f) * 100f, 0, 100)), null);
			    UnityEngine.Social.ReportProgress ("grp.extremelandings.star4", (int)(Mathf.Clamp ((us.aircraftAquired / 360f) * 100f, 0, 100)), null);

            }

		}
		else 
		if (Market == eMarket.GOOGLE) {
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_RANK1", (us.scenariosCompleted > 0) ? 100 : 0, null);
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_RANK2", (us.scenariosCompleted > 1) ? 100 : 0, null);
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_RANK3", (us.scenariosCompleted > 2) ? 100 : 0, null);
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_RANK4", (us.scenariosCompleted > 3) ? 100 : 0, null);
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_STAR1", (int)(Mathf.Clamp ((us.aircraftAquired / 90f) * 100f, 0, 100)), null);
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_STAR2", (int)(Mathf.Clamp ((us.aircraftAquired / 180f) * 100f, 0, 100)), null);
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_STAR3", (int)(Mathf.Clamp ((us.aircraftAquired / 270f) * 100f, 0, 100)), null);
			UnityEngine.Social.ReportProgress ("GPG_ACHIEVEMENT_STAR4", (int)(Mathf.Clamp ((us.aircraftAquired / 360f) * 100f, 0, 100)), null);
		}

		if (!us.title.Equals (LastUserStat.title)) {
			return us;
		} else {
			return null;
		}
	}

    /// <summary>
    /// The aspect ratio is width over height, times 100 and truncated. 1920x1080 gives 177, which
    /// is not a tablet by ratio, while 2048x1536 gives 133, which is. Without a dpi value, a width
    /// of 1024 px or more counts as a tablet; otherwise the width in inches must be at least 5, so
    /// 1920 px at 400 dpi (4.8 inches) is not.
    /// </summary>
    static bool calculateTablet() {
		int aspectRatio = (int)(((float)Screen.width / (float)Screen.height)*100);
        Debug.Log(string.Format("ISTABLET:width:{0} dpi:{1} aspectRatio:{2}",Screen.width,Screen.dpi,aspectRatio ));

        if (aspectRatio < 177) {
			return true;
		}
        
        if (Screen.dpi == 0)
        {
            if (Screen.width >= 1024)
            {
                return true;
            }
        }
        else {
            float tabletWidth = Screen.width / Screen.dpi;
            if (tabletWidth >= 5)
            {
                return true;
            }
        }
			
		return false;
	}

	/// <summary>
	/// Searches the container itself and all its active descendants, and returns the first match by
	/// name or null. Inactive objects are skipped because GetComponentsInChildren is called without
	/// includeInactive.
	/// </summary>
	public static GameObject FindGO(GameObject Container, string Name) {
		foreach (Transform child in Container.GetComponentsInChildren<Transform>()) {
			if (child.gameObject.name == Name) {
				return child.gameObject;
			}
		}
		return null;
	}

	public static Transform FindGO(Transform Container, string Name) {
		foreach (Transform child in  Container.GetComponentsInChildren<Transform>()) {
			if (child.name == Name) {
				return child;
			}
		}
		return null;
	}

	/// <summary>
	/// Unlike FindGO, this checks only direct children and never the parent itself.
	/// </summary>
	public static Transform FindInChildrens(Transform parent,string name){


		for (int i = 0; i < parent.childCount; i++) {
			Transform child = parent.GetChild(i);
			if (child.gameObject.name == name) {
				return child;
			}
		}
		return null;
	}


    /// <summary>
    /// Rebuilds the whole catalog and a new StoreManager on each call. Every item uses the current
    /// build version and the hasAssetBundle flag, and the aircraft arrays list the aircraft that
    /// each item unlocks. The two final flight simulator items unlock none.
    /// </summary>
    public static void LoadStoreItems() {
        StoreItems = new List<StoreItem>();
        string version = DynamicBuildCode.VersionCode;
        bool hasbundles = hasAssetBundle;
        StoreItems.Add(new StoreItem("scenario1", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario2", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario3", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario4", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario5", "flight simulator", hasbundles, version, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }));
        StoreItems.Add(new StoreItem("scenario6", "scenario", hasbundles, version, "scene6resources", new string[] { "RU145" }));
        StoreItems.Add(new StoreItem("scenario7", "scenario", hasbundles, version, "scene6resources", new string[] { "RN123" }));

        StoreItems.Add(new StoreItem("scenario1_2", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario3_4", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario1_2_3_4", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario2_3_4", "scenario", hasbundles, version, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario6_7", "scenario", hasbundles, version, "scene6resources", new string[] { "RU145", "RN123" }));
        StoreItems.Add(new StoreItem("product8", "scenario", hasbundles, version, "scene6resources", new string[] { "RBJ30" }));
        StoreItems.Add(new StoreItem("product9", "scenario", hasbundles, version, "scene6resources", new string[] { "OG60" }));
        StoreItems.Add(new StoreItem("product8_9", "scenario", hasbundles, version, "scene6resources", new string[] { "RBJ30", "OG60" }));

        StoreItems.Add(new StoreItem(ProductScenarioInformations.PRODUCT6_7_8_9, "scenario", hasbundles, version, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }));
        StoreItems.Add(new StoreItem("product1_2_3_4_6_7_8_9", "scenario", hasbundles, version, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }));

        StoreItems.Add(new StoreItem("product_380", "flight simulator", hasbundles, version, "scene6resources", new string[] { "R380" }));
        StoreItems.Add(new StoreItem("product_fs_380", "flight simulator", hasbundles, version, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60","R380","R138" }));
        StoreItems.Add(new StoreItem("product_138", "aircraft", hasbundles, version, "scene6resources", new string[] { "R138" }));
        StoreItems.Add(new StoreItem("product_47", "aircraft", hasbundles, version, "scene6resources", new string[] { "R47" }));
        StoreItems.Add(new StoreItem("product_77", "aircraft", hasbundles, version, "scene6resources", new string[] { "R77" }));

        StoreItems.Add(new StoreItem("product_fs", "flight simulator", hasbundles, version, "scene6resources", new string[] {  }));
        StoreItems.Add(new StoreItem("product_fs_all8", "flight simulator", hasbundles, version, "scene6resources", new string[] {  }));

        storeManager = new StoreManager(StoreItems);

    }


    /// <summary>
    /// Keys on the raw lowercased system language rather than on the normalized CurrentLanguage;
    /// any unmatched language uses en-US.
    /// </summary>
    static void initCulture()
    {
        SysCulture = new CultureInfo("en-US");
        Debug.Log("SysCulture="+SysCulture);
        string lang = Application.systemLanguage.ToString().ToLower();

        switch (lang)
        {
            case "italian":
                AppCulture = new CultureInfo("it-IT");
                break;
            case "french":
                AppCulture = new CultureInfo("fr-FR");
                break;
            case "german":
                AppCulture = new CultureInfo("de-DE");
                break;
            case "spanish":
                AppCulture = new CultureInfo("es-ES");
                break;
            case "chinese":
                AppCulture = new CultureInfo("zh-CN");
                break;
            case "russian":
                AppCulture = new CultureInfo("ru-RU");
                break;
            default:
                AppCulture = SysCulture;
                break;
        }
    }

	/// <summary>
	/// The language, user id, purchase list and immersive flag are captured first, because
	/// PlayerPrefs.DeleteAll erases them.
	/// </summary>
	public static void ResetPrefs() {

        bool immersiveKey = false;

        string LanguageKey = PlayerPrefs.GetString("Language", "English");
        string UDID_key = userid;
        List<string> purchasedItemsKey = PurchasedItems;

        if (PlayerPrefs.GetString("ImmersiveMode", "0").Equals("1"))
        {
            ImmersiveMode.Clear();
            immersiveKey = true;
        }

        ChallengerBase.ResetAll();
		MissionSummary.ResetAll ();
		PlayerPrefs.DeleteAll ();

		// LoadPrefs re-seeds defaults and, with USERID deleted, generates a new id; the saved id
		// is written back below.
		LoadPrefs ();

		// Lite builds restore the saved purchases and persist them again as a semicolon-joined
		// string. For example, a list of "a" and "b" is saved as "a;b".
		if (LiteVersion) {
			PurchasedItems = purchasedItemsKey;

			foreach (StoreItem item in StoreItems) {
				item.RefreshDownloadableContentState ();
			}
            string list = string.Empty;
            foreach (string product in PurchasedItems)
            {
                if (!string.IsNullOrEmpty(list))
                {
                    list += ";";
                }
                list += product;
                Ads = false;
            }

            PlayerPrefs.SetString("PurchasedItems", list);


        } else {
            IncludeAllProduct();
		}
		// Every aircraft is marked used, with no R47 or R77 exception, unlike the version-update
		// path.
		foreach (KeyValuePair<string, AircraftsData.AircraftData> DataPlane in AircraftsData.Aircraft) {
			PlayerPrefs.SetInt ("AIRCRAFT_IS_USED_" + DataPlane.Key, 1);
		}



        CurrentLanguage = LanguageKey;
        PlayerPrefs.SetString("Language", LanguageKey);
        userid = UDID_key;
        PlayerPrefs.SetString("USERID", userid);
        Localization.localizationHasBeenSet = false;
        Localization.language = CurrentLanguage;
        InputKeys.Load();
        QualitySet.Init();

        // When immersive mode was on, it was cleared above, and the main menu is reloaded here.
        if (immersiveKey)
        {

            if (QualitySet.forceMemoryRelease)
            {
                Resources.UnloadUnusedAssets();
            }

            Application.LoadLevel(MainMenuLevelName);
        }



    }

    /// <summary>
    /// Initialize all master parameters 
    /// </summary>
    public static void LoadPrefs(){
        // Input: IS Mobile or Keyboard	
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
            IsMobile = true;
            InputKeyboard = false;
        }
        else {
            IsMobile = false;
            InputKeyboard = true;
        }
        // Defaults are written only for missing keys, so existing choices survive repeated calls.
        if (!PlayerPrefs.HasKey("TutorialOnStart")) {
            PlayerPrefs.SetString("TutorialOnStart", "1");
        }
        if (!PlayerPrefs.HasKey("AudioRadioEnabled")) {
            PlayerPrefs.SetString("AudioRadioEnabled", "1");
        }

        if (!PlayerPrefs.HasKey("Aircraft")){
            PlayerPrefs.SetString("Aircraft", "R340");
        }

        if (!PlayerPrefs.HasKey("ImmersiveMode"))
        {
            PlayerPrefs.SetString("ImmersiveMode", "0");
        }
     

        if (!PlayerPrefs.HasKey("ShowedAircraft"))
        {
            PlayerPrefs.SetString("ShowedAircraft", "R340");
        }

        if (!PlayerPrefs.HasKey("FlightSimulatorFailureProbability"))
        {
            PlayerPrefs.SetInt("FlightSimulatorFailureProbability", 0);
        }

        if (!PlayerPrefs.HasKey("SelectedTutorial"))
        {
            PlayerPrefs.SetString("SelectedTutorial", "Tutorial1");
        }

        CurrentAirport = PlayerPrefs.GetString("CurrentAirport", "LIPX");
        Aircraft = PlayerPrefs.GetString("Aircraft", "R340");
        ShowedAircraft = PlayerPrefs.GetString("ShowedAircraft", "R340");
        sensitivity = PlayerPrefs.GetFloat("Sensitivity", 0.5f);
        username = PlayerPrefs.GetString("PilotName", "pilot");
        serverip = PlayerPrefs.GetString("ServerIP", string.Empty);
        CampaignScenario = PlayerPrefs.GetString("Scenario", "FirstFlight");
        FreeFlightScenario = PlayerPrefs.GetString("FreeFlightScenario", "Flight_Simulator");
        // Assigning through the property saves the value and updates an active level only if the
        // value changed.
        CameraView = PlayerPrefs.GetInt("CameraView", 0);


        // A user id is generated only once; afterwards the stored value is always reused.
        if (!PlayerPrefs.HasKey("USERID"))
        {
            userid = GetUniqueID();
            PlayerPrefs.SetString("USERID", userid);
        }
        userid = PlayerPrefs.GetString("USERID");


    }

    /// <summary>
    /// Builds version-build_language followed by three hexadecimal parts: whole seconds since a
    /// fixed UTC epoch, Time.time in microseconds, and a random number below one billion.
    /// </summary>
    public static string GetUniqueID()
    {
        System.Random random = new System.Random();
        DateTime now = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        double ts = (DateTime.UtcNow - now).TotalSeconds;
        string uid = string.Format("{0}-{1}_{2}-{3}-{4}-{5}", DynamicBuildCode.VersionCode,DynamicBuildCode.BuildCode, Application.systemLanguage, string.Format("{0:X}", System.Convert.ToInt32(ts)), string.Format("{0:X}", System.Convert.ToInt64(Time.time * 1000000)), string.Format("{0:X}", random.Next(1000000000)));
        return uid;
    }


	public static string ServerIP {
		get { 
			return serverip; 
		}

		set { 
			// PlayerPrefs is written only when the value changes.
			if (serverip != value) {  
				serverip = value;
				PlayerPrefs.SetString ("ServerIP", serverip);
			}

		}
	}
   
	public static string Username {
		get { 
			return username; 
		}
		
		// An empty name resets to "PILOT1". A name that contains a reserved word, checked
		// case-insensitively, is ignored silently and the previous name is kept.
		set { 
            Debug.Log(value);
			if (username != value) {                 
			    if (string.IsNullOrEmpty (value))
			    {
				    username = "PILOT1";
				    PlayerPrefs.SetString ("PilotName", username);

			    } else { 
                    if (!value.ToUpper().Contains("CYVAVAN"))
                    {
                        username = value;
                        PlayerPrefs.SetString("PilotName", username);
                    }
				}
				
			}
				
		}

	}

	public static bool Paused {
		get {
			return paused;
		}
		set {
			if (paused != value) {
                Debug.Log("SET PAUSED " + value);
				paused = value;
				OnPausedChanged(new EventArgs());
			}
		}
	}

	/// <summary>
	/// A change is saved, and if a level is active its view is switched and its cockpit activated.
	/// </summary>
	public static int CameraView {
		get {  
			return cameraView;
		}

		set {
			
			if (cameraView != value) {
				cameraView = value;
                PlayerPrefs.SetInt("CameraView", cameraView);
                if(Level.ActiveLevel!=null)
                {
                    Level.ActiveLevel.SetView(CameraView);

                    Level.ActiveLevel.ActiveCockpit(true);
                }
			}
			
		}
		
	}

	protected static void OnPausedChanged(EventArgs e)
	{
		
		if (PausedChanged != null)
		{
			PausedChanged(null, e);
		}
	}


	static float sensitivity=0f;
	public static float Sensitivity {
		get { 
			return sensitivity;
		}
		set {
			// Exact float comparison, so any different value is saved.
			if (sensitivity != value) {
				sensitivity = value;
				PlayerPrefs.SetFloat("Sensitivity",sensitivity);
			}
		}

	}

    /// <summary>
    /// Returns an empty string for zero or negative input. For example, 125.5 gives 2 minutes and
    /// 5.5 seconds, formatted as "02:05.50".
    /// </summary>
    public static string FormatTime(float seconds)
    {
        string _out = string.Empty;

		
        if (seconds > 0)
        {
            int min = Mathf.FloorToInt(seconds / 60);
            float sec = (seconds - (60 * min));
            _out = string.Format("{0:00}:{1:00.00}", min, sec);
        }
        return _out;
    }


    public static bool isDetailedMapAvailable()
    {
        // Requires a global quality level of at least 2 and no ads.
        return (QualitySet.GlobalLevel >= 2 && !Ads);
    }

    public static bool isRealMeteoAvailable()
    {

        return (ProductScenarioInformations.isProductPurchased(5));
    }


    public static string WeatherEngine = "settings";


    /// <summary>
    /// Remains "UNKNOW" until LoadPrefs reads or generates the stored id.
    /// </summary>
    public static string userid = "UNKNOW";

    /// <summary>
    /// Built by LoadStoreItems from the current StoreItems list.
    /// </summary>
    public static StoreManager storeManager;

    public static bool IsTablet = false;

    public static string CurrentAirport = "LIPX";

    public static bool requestAutoSetMap = true;
}
