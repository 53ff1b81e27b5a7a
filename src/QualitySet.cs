/*
 * Picks the graphics detail preset and applies it to static quality settings that other code
 * reads. The static constructor runs Init once when the class is first used. Init resets every
 * field to a default and then, only for Google and Amazon markets, settles on a stored
 * "DetailLevel" string. It then applies the matching values, the Unity quality level, a resolution
 * cap and a frame-rate target. Because Init rereads PlayerPrefs each time, calling it again after
 * changing "DetailLevel" applies the new preset.
 */
using System.Linq;
using UnityEngine;

public class QualitySet
{
    public enum QualityLevel
    {
        LOW, SD, HIGH
    }


    public static int GlobalLevel = 0;

    private static int m_BlobShadowLevel = 0;

    public static QualitySet.QualityLevel OceanLevelHD = QualityLevel.LOW;
    public static QualitySet.QualityLevel OceanLevelSD = QualityLevel.LOW;
    public static QualitySet.QualityLevel AircraftLevel = QualityLevel.HIGH;
    public static int MaterialsLevel = 0;

    public static bool RealtimeShadows = false;
    public static bool CockpitRain = true;
    public static int TreeDistance = 0;    // 0= none , 1=7500
    public static int Lights = 0; // 0 = none , 1 = minium, 2= all
    public static bool forceMemoryRelease = false;
    public static int TimeMultiply = 3;
    public static int particleLevel = 0;

    private static string[] modelsLow = new string[] { "KINDLE FIRE", "KFOT", "KFTT", "KFJWI", "KFJWA" };
    private static string[] modelsMedium = new string[0];
    private static string[] modelsFull = new string[] { "KFAPWA", "KFAPWI", "KFTHWA", "KFTHWI", "KFSOWI", "SD4930UR" };


    // Hack to load cloud from none resource folders in 2.2
    // RESOURCES : rworld/scene/cloud
    public static string cloudResource = "rworld/scene/cloud";
	
    /// <summary>
    /// Logs the native resolution before Init may lower it with Screen.SetResolution.
    /// </summary>
    static QualitySet()
    {
        Debug.LogFormat("Native resolution: {0}x{1}", Screen.width, Screen.height);

        Init();

    }



    public static int BlobShadowLevel
    {
        get
        {
            return m_BlobShadowLevel;
        }

        set
        {
            m_BlobShadowLevel = value;

        }
    }

    /// <summary>
    /// Refresh this instance.
    /// </summary>
    public static void Init()
    {
        // Restores defaults first, so values from an earlier preset do not carry over when Init is
        // called again.
        GlobalLevel = 0;
        BlobShadowLevel = 0;
        OceanLevelSD = QualityLevel.LOW;
        OceanLevelHD = QualityLevel.LOW;
        AircraftLevel = QualityLevel.LOW;
        MaterialsLevel = 0;
        RealtimeShadows = false;
        CockpitRain = true;
        TreeDistance = 0;


        forceMemoryRelease = false;
        TimeMultiply = 3;
        particleLevel = 0;

        Master.MultiCamera = false;

        // For any other market, only the defaults above apply. The quality level, resolution and
        // frame rate are not changed.
        if (Master.Market == eMarket.GOOGLE || Master.Market == eMarket.AMAZON)
        {
            // A stored DetailLevel, from a user choice or an earlier run, is never overwritten.
            // Detection runs only when the key is absent.
            if (!PlayerPrefs.HasKey("DetailLevel"))
            {
                // Matches the model list by substring against the upper-cased device model. The
                // checks run low, then medium, then full, so a model matching several lists ends
                // at the last match.
                if (modelsLow.Any(SystemInfo.deviceModel.ToUpper().Contains))
                {
                    PlayerPrefs.SetString("DetailLevel", "Details Low");

                }
                if (modelsMedium.Any(SystemInfo.deviceModel.ToUpper().Contains))
                {
                    PlayerPrefs.SetString("DetailLevel", "Details Medium");

                }
                if (modelsFull.Any(SystemInfo.deviceModel.ToUpper().Contains))
                {
                    PlayerPrefs.SetString("DetailLevel", "Details Full");

                }
            }


            // Falls back to the processor count when no model matched. Four or more cores gives
            // Full. A tablet or any multi-core device gives Medium. A single core gives Low.
            if (!PlayerPrefs.HasKey("DetailLevel"))
            {
                if (SystemInfo.processorCount >= 4)
                {
                    PlayerPrefs.SetString("DetailLevel", "Details Full");
                }
                else if (Master.IsTablet || SystemInfo.processorCount > 1)
                {
                    PlayerPrefs.SetString("DetailLevel", "Details Medium");
                }
                else
                {
                    PlayerPrefs.SetString("DetailLevel", "Details Low");
                }

            }


            // A stored string matching no case leaves all defaults, including GlobalLevel 0.
            switch (PlayerPrefs.GetString("DetailLevel", "Details Low"))
            {
                case "Details Low":

                    forceMemoryRelease = true;
                    GlobalLevel = 1;
                    TreeDistance = 0;
                    TimeMultiply = 3;
                    particleLevel = 0;
                    Lights = 1;
                    AircraftLevel = QualityLevel.LOW;


                    break;

                case "Details Medium":

                    GlobalLevel = 2;
                    RealtimeShadows = SystemInfo.supportsShadows;
                    OceanLevelSD = QualityLevel.HIGH;
                    OceanLevelHD = QualityLevel.HIGH;
                    AircraftLevel = QualityLevel.SD;
                    forceMemoryRelease = true;
                    BlobShadowLevel = 1;
                    MaterialsLevel = 1;
                    TimeMultiply = 4;
                    particleLevel = 1;
                    Lights = 2;
                    break;
                case "Details Full":

                    GlobalLevel = 3;
                    RealtimeShadows = SystemInfo.supportsShadows;
                    OceanLevelSD = QualityLevel.HIGH;
                    OceanLevelHD = QualityLevel.HIGH;
                    AircraftLevel = QualityLevel.SD;
                    BlobShadowLevel = 1;
                    MaterialsLevel = 1;
                    TreeDistance = 7500;
                    TimeMultiply = 5;
                    particleLevel = 2;
                    Lights = 2;

                    Master.MultiCamera = false;

                    break;

            }
            // GlobalLevel is used as the index into Unity's quality levels: 1 for Low, 2 for
            // Medium, 3 for Full.
            if (QualitySettings.GetQualityLevel() != GlobalLevel)
            {
                QualitySettings.SetQualityLevel(GlobalLevel);
            }

			// The ratio is truncated after scaling by 100. For example, 1024x768 gives 133 and
			// 1920x1080 gives 177, since 177.7 is cut down.
			int aspectRatio = (int)((float) Screen.width / Screen.height * 100);
			Debug.LogFormat("Aspect Ratio:{0}",aspectRatio);
			// A 4:3 screen taller than 768 pixels drops to 1024x768 fullscreen. A 16:9 screen
			// taller than 1080 drops to 1920x1080. Other ratios keep their native size.
			if (aspectRatio == 133) { // 4:3
				if(Screen.height>768){
					Screen.SetResolution(1024, 768, true);
				}
			} else if (aspectRatio == 177 && Screen.height>1080) { // 16:9
				Screen.SetResolution(1920, 1080, true);
			}

            // Turns vSync off so the 60 fps target set next governs the frame rate.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;



        }

    }
}
