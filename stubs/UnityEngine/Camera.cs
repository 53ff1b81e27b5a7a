// Stand-in for Unity's Camera: keeps its settings and projects world points from its transform, field of view or orthographic size and aspect; renders nothing (blank drawing).
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2,
        DeferredShading = 3
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask = -1;
        public float depth = 0f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public bool orthographic = false;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public RenderTexture targetTexture;
        public bool useOcclusionCulling = true;

        internal Shader replacementShader;
        internal string replacementTag;

        // Width over height of the part of the screen (or of the target texture) the camera covers.
        internal float aspect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                w *= rect.width;
                h *= rect.height;
                return h > 0f ? w / h : 1f;
            }
        }

        // Draws nothing: a target texture keeps the pixels it has.
        public void Render()
        {
        }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
            this.replacementTag = replacementTag;
        }

        // x and y in 0..1 across the camera's view (0,0 bottom left), z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform tr = transform;
            Vector3 p = PhysicsMath.InverseRotate(tr.rotation, position - tr.position);
            float a = aspect;
            if (orthographic)
            {
                float hh = orthographicSize;
                return new Vector3(0.5f + 0.5f * p.x / (hh * a), 0.5f + 0.5f * p.y / hh, p.z);
            }
            float t = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            if (Math.Abs(p.z) < 1e-12f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + 0.5f * p.x / (p.z * t * a), 0.5f + 0.5f * p.y / (p.z * t), p.z);
        }
    }

    // The camera's lens flare layer, which the game reaches by its name (GetComponent("FlareLayer")) to turn on and off.
    public class FlareLayer : Behaviour
    {
    }
}
