// Stand-in for Unity's materials, shaders, renderers and projectors: keep the values the code sets and draw nothing (blank drawing).
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }

    public enum ReflectionProbeUsage
    {
        Off = 0,
        BlendProbes = 1,
        BlendProbesAndSkybox = 2,
        Simple = 3
    }
}

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        internal Shader() { }

        // Every name is found: the stand-in has no shader files, so each name gets one blank shader.
        public static Shader Find(string name)
        {
            Shader shader;
            if (name == null) return null;
            // Unity's Shader.Find gives null for a name it does not know; here the name still gets
            // a new shader, and it is cached so the same instance comes back for the same name.
            if (!s_Shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<string, Color> p in source.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (KeyValuePair<string, float> p in source.m_Floats) m_Floats[p.Key] = p.Value;
            foreach (KeyValuePair<string, Texture> p in source.m_Textures) m_Textures[p.Key] = p.Value;
            foreach (KeyValuePair<string, Vector2> p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
        }

        public Color color
        {
            get { Color c; return m_Colors.TryGetValue("_Color", out c) ? c : new Color(1f, 1f, 1f, 1f); }
            set { m_Colors["_Color"] = value; }
        }

        public Texture mainTexture
        {
            get { Texture t; return m_Textures.TryGetValue("_MainTex", out t) ? t : null; }
            set { m_Textures["_MainTex"] = value; }
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_Offsets[name] = value;
        }
    }

    public class Renderer : Component
    {
        Material m_SharedMaterial;
        bool m_Instanced;

        public bool enabled = true;
        public bool receiveShadows = true;
        public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        public UnityEngine.Rendering.ReflectionProbeUsage reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.BlendProbes;
        public bool useLightProbes = true;

        // A renderer without an assigned material holds a blank one, as a scene object would.
        public Material sharedMaterial
        {
            get
            {
                if (m_SharedMaterial == null) m_SharedMaterial = new Material((Shader)null) { name = "Default-Material" };
                return m_SharedMaterial;
            }
            set { m_SharedMaterial = value; m_Instanced = false; }
        }

        // The renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                if (!m_Instanced)
                {
                    Material source = sharedMaterial;
                    m_SharedMaterial = new Material(source) { name = source.name + " (Instance)" };
                    m_Instanced = true;
                }
                return m_SharedMaterial;
            }
            set { m_SharedMaterial = value; m_Instanced = value != null; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float endWidth = 1f;
    }

    public class Projector : Behaviour
    {
        public float nearClipPlane = 0.1f;
        public float farClipPlane = 100f;
        public bool orthographic = false;
        public float orthographicSize = 10f;
        public LayerMask ignoreLayers;
        public Material material;
    }
}
