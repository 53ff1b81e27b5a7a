// Stand-in for Unity's device and settings classes: QualitySettings (values kept), SystemInfo (this machine), Handheld, Network.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class QualitySettings
    {
        static int s_Level;

        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        public static int masterTextureLimit { get; set; }
        public static float shadowDistance { get; set; }
        public static int vSyncCount { get; set; }

        public static int GetQualityLevel() { return s_Level; }

        /// <summary>
        /// Only the index is kept, and shadowDistance, vSyncCount and the other settings keep their
        /// values, whereas switching level in Unity loads that level's settings.
        /// </summary>
        public static void SetQualityLevel(int index) { s_Level = index; }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
    }

    public enum AnisotropicFiltering
    {
        Disable = 0,
        Enable = 1,
        ForceEnable = 2
    }

    public sealed class SystemInfo
    {
        static string s_DeviceModel;

        // The machine's product name where the system tells it, else its host name.
        public static string deviceModel
        {
            get
            {
                if (s_DeviceModel == null)
                {
                    string model = null;
                    try
                    {
                        if (File.Exists("/sys/class/dmi/id/product_name"))
                            model = File.ReadAllText("/sys/class/dmi/id/product_name").Trim();
                    }
                    catch (Exception) { }
                    s_DeviceModel = string.IsNullOrEmpty(model) ? Environment.MachineName : model;
                }
                return s_DeviceModel;
            }
        }

        /// <summary>
        /// Always Desktop here, unlike Unity, which reports Handheld on phones and tablets.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static bool supportsShadows { get { return true; } }
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public enum AndroidActivityIndicatorStyle
    {
        DontShow = -1,
        Large = 0,
        InversedLarge = 1,
        Small = 2,
        InversedSmall = 3
    }

    public sealed class Network
    {
        public static bool isClient { get { return false; } }
    }
}
