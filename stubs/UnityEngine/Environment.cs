// Stand-in for Unity's scene environment settings (RenderSettings, lightmaps, WindZone): keep the values the code sets and draw or blow nothing (blank).
namespace UnityEngine
{
    public sealed class RenderSettings
    {
        RenderSettings() { }

        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog = false;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity = 0.01f;
        public static Material skybox;
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar;
        public Texture2D lightmapNear;
    }

    public sealed class LightmapSettings : Object
    {
        LightmapSettings() { }

        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public class WindZone : Component
    {
        public float windMain = 1f;
        public float windTurbulence = 1f;
    }
}
