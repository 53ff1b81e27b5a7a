// Stand-in for Unity's Time: the clocks that FrameLoop advances (scaled, unscaled, fixed step).
namespace UnityEngine
{
    public sealed class Time
    {
        internal static double s_Time;            // scaled seconds since start
        internal static double s_FixedTime;       // scaled seconds of fixed steps done
        internal static double s_RealTime;        // unscaled seconds since start
        internal static double s_LevelLoadTime;   // s_Time at the last scene switch
        internal static float s_DeltaTime;
        internal static float s_TimeScale = 1f;
        internal static float s_FixedDeltaTime = 0.02f;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;

        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }

        public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = value; } }

        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float realtimeSinceStartup { get { return (float)s_RealTime; } }

        public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }

        public static int frameCount { get { return s_FrameCount; } }

        public static int renderedFrameCount { get { return s_FrameCount; } }

        internal static void ResetClocks()
        {
            s_Time = 0; s_FixedTime = 0; s_RealTime = 0; s_LevelLoadTime = 0;
            s_DeltaTime = 0f; s_TimeScale = 1f; s_FixedDeltaTime = 0.02f; s_FrameCount = 0; s_InFixedStep = false;
        }
    }
}
