// Stand-in for Unity's Light and Flare: keep the values the code sets and light nothing (blank drawing).
namespace UnityEngine
{
    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public enum LightRenderMode
    {
        Auto = 0,
        ForcePixel = 1,
        ForceVertex = 2
    }

    public class Flare : Object
    {
    }

    public class Light : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float intensity = 1f;
        public LightShadows shadows = LightShadows.None;
        public float shadowBias = 0.05f;
        public float shadowNormalBias = 0.4f;
        public LightRenderMode renderMode = LightRenderMode.Auto;
        public Flare flare;
    }
}
