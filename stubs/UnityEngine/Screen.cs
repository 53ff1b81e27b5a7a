// Stand-in for Unity's Screen: a fixed size and dpi (a 1920x1080 phone unless the driver sets others), sleepTimeout.
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
        public static int sleepTimeout { get; set; }

        static Screen() { ResetState(); }

        internal static void ResetState()
        {
            width = 1920;
            height = 1080;
            dpi = 441f;
            sleepTimeout = SleepTimeout.SystemSetting;
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
