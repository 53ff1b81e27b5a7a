// Stand-in for Unity's Application: platform, language, reachability (the driver may set them), data path, scene loading, OpenURL, Quit.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        internal static string s_LoadedLevelName = "";
        static string s_PersistentDataPath;

        public static RuntimePlatform platform { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static int targetFrameRate { get; set; }

        static Application() { ResetState(); }

        internal static void ResetState()
        {
            // The platform starts as Android whatever machine runs the code, while Unity reports
            // the platform the player actually runs on.
            platform = RuntimePlatform.Android;
            systemLanguage = LanguageOfThisMachine();
            // Reachability starts as local-network access whatever the real connection is, while
            // Unity reports the device's actual network state.
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
            s_LoadedLevelName = "";
        }

        static SystemLanguage LanguageOfThisMachine()
        {
            CultureInfo c = CultureInfo.CurrentUICulture;
            while (!c.IsNeutralCulture && !Equals(c, CultureInfo.InvariantCulture)) c = c.Parent;
            if (Equals(c, CultureInfo.InvariantCulture)) return SystemLanguage.English;
            SystemLanguage lang;
            if (Enum.TryParse(c.EnglishName, out lang)) return lang;
            return SystemLanguage.Unknown;
        }

        // A folder under the temp folder, created when first asked for; the driver may point it elsewhere.
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistentDataPath");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static string loadedLevelName { get { return s_LoadedLevelName; } }

        // The switch happens at the end of the frame (FrameLoop).
        public static void LoadLevel(string name) { FrameLoop.RequestScene(name); }

        public static void LoadLevel(int index) { FrameLoop.RequestScene(SceneName(index)); }

        public static AsyncOperation LoadLevelAsync(string name) { return FrameLoop.RequestScene(name); }

        public static AsyncOperation LoadLevelAsync(int index) { return FrameLoop.RequestScene(SceneName(index)); }

        static string SceneName(int index)
        {
            if (index < 0 || index >= FrameLoop.SceneList.Count)
            {
                Debug.LogError("Scene with build index " + index + " is not in FrameLoop.SceneList.");
                return "";
            }
            return FrameLoop.SceneList[index];
        }

        public static void OpenURL(string url)
        {
            // The URL is only recorded and logged, while Unity hands it to the operating system to
            // open.
            FrameLoop.OpenedURLs.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            // Quitting only sets the flag that the driver reads, while Unity shuts the player down
            // outside the Editor.
            FrameLoop.QuitRequested = true;
            Debug.Log("Application.Quit");
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Hungarian = 18,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }
}
