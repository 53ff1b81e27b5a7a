/*
 * Draws a projected shadow of the target near the ground. An orthographic child camera renders the
 * objects on one layer into a render texture, and a Projector casts that texture downward. Start
 * sizes the textures by quality level and builds the camera and projector. LateUpdate aims along
 * the sun light, fades the shadow with altitude and with a low sun, switches between a high- and a
 * low-resolution texture, and re-renders only when the angle changes or enough frames have passed.
 * Above 300 altitude the projector is switched off.
 */
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{

    public float castingDistance = 10f;
    public float lightness = 0.3f;
    public int textureSize = 256;
    public float Size = 12;
    /// <summary>
    /// Only objects on this layer are drawn into the shadow map.
    /// </summary>
    private static int targetLayer = 8;
    public GameObject target;
    public LayerMask ignorelayers;
    public Texture2D FallOff;
    public Material ShaderRef;
    private Camera childCamera;
    private RenderTexture shadowmapHD;
    private RenderTexture shadowmapSD;
    private GameObject child;
    private Projector proj;
    private Material m_ProjectorMaterial;
    private Material projectorMaterial
    {
        get
        {
            // The material is created once on first use; HideAndDontSave keeps it out of the
            // hierarchy and out of saved scenes.
            if (!m_ProjectorMaterial)
            {
                m_ProjectorMaterial = new Material(Shader.Find("cyvavan/ShadowProjector"));
                m_ProjectorMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_ProjectorMaterial;
        }
    }

    void Start()
    {
		// The default 256 becomes 128 at quality level 1 and 64 at level 0. The low-resolution map
		// is a quarter of that size, giving 64, 32 or 16.
		if (QualitySet.GlobalLevel == 1) {
			textureSize = textureSize/2;
		}
		if (QualitySet.GlobalLevel == 0)
		{
			textureSize = textureSize/4;
		}
        shadowmapHD = new RenderTexture(textureSize, textureSize, 0, RenderTextureFormat.RGB565);
        shadowmapHD.wrapMode = TextureWrapMode.Clamp;
        shadowmapHD.isPowerOfTwo = true;

        shadowmapSD = new RenderTexture(textureSize / 4, textureSize / 4, 0, RenderTextureFormat.RGB565);
        shadowmapSD.wrapMode = TextureWrapMode.Clamp;
        shadowmapSD.isPowerOfTwo = true;

        // Both textures are already created when the script disables itself for a missing target.
        if (!target)
        {
            Debug.Log("No target assigned! Disabling CharacterShadow script");
            enabled = false;
            return;
        }

        /*Set up the child camera object*/
        child = new GameObject("ChildCamProjector", typeof(Camera), typeof(Projector));
        childCamera = child.GetComponent<Camera>();
        childCamera.clearFlags = CameraClearFlags.SolidColor;
        childCamera.backgroundColor = Color.white;
        childCamera.useOcclusionCulling = false;
        // The empty tag makes every rendered object use ShaderRef's shader.
        childCamera.SetReplacementShader(ShaderRef.shader, string.Empty);
        childCamera.cullingMask = 1 << targetLayer;
        childCamera.orthographic = true;
        childCamera.orthographicSize = Size;
        // The camera stays disabled, so it renders only through the explicit Render call in
        // LateUpdate.
        childCamera.enabled = false;
        childCamera.renderingPath = RenderingPath.UsePlayerSettings;

        proj = (Projector)child.GetComponent(typeof(Projector));
        proj.orthographic = true;
        proj.ignoreLayers = ignorelayers;
        proj.material = projectorMaterial;
        proj.material.SetTexture("_FalloffTex", FallOff);
        proj.orthographicSize = Size;
        proj.nearClipPlane = 1;
        proj.farClipPlane = castingDistance;
        child.transform.parent = transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        child.SetActive(false);
        child.SetActive(true); // optional - useful if you need a fresh update when a character is enabled
        // The projector starts off; LateUpdate turns it on near the ground.
        proj.enabled = false;

        currentState = ShadowState.Disable;
    }

    private ShadowState currentState = ShadowState.Disable;

    private enum ShadowState
    {
        Disable,
        Low,
        High               // this enum is used to track the projector's current state
    }

	protected Vector3 lastAngle = Vector3.zero;
    /// <summary>
    /// Frame of the last shadow-map render, used for the periodic refresh below.
    /// </summary>
    int lastFrame = -1;
    bool needRender = true;

    void LateUpdate()
    {
        if (Level.ActiveLevel.ActiveAircraft.Altitude < 300)
        {
			float ft = 1f;
			// Sun light X rotation. Within 10 degrees of the horizon (below 10 or above 350) the
			// fade drops to 0.4 and this object keeps its parent's rotation. Between 10 and 20, or
			// 340 and 350, it follows the light and the fade ramps; for example, 15 gives 1 -
			// (5/10)*0.4 = 0.8.
			float delay = Mathf.Abs(TOD_Sky.Instance.Components.Light.transform.eulerAngles.x);
			if ( delay < 10 || delay > 350)
			{
				ft *= 0.4f; 
				transform.localEulerAngles = Vector3.zero;
				// Placing the object 50 units back along its forward axis keeps the target in view
				// of the camera.
				transform.position = target.transform.position - transform.forward*50;			
			}
			else	
			if (delay < 20 || delay > 340)
			{
				float ft2 = 1f;
				if (delay < 20)
				{
					ft2 = 1f - ((20 - delay)/10)*0.4f;
				}
				else
				{
					ft2 = 1f - ((delay - 340)/10)*0.4f;
				}
				ft *= ft2;
				transform.eulerAngles = TOD_Sky.Instance.Components.Light.transform.eulerAngles;
				transform.position = target.transform.position - transform.forward*50;
			}
			else
			{
				transform.eulerAngles = TOD_Sky.Instance.Components.Light.transform.eulerAngles;
				transform.position = target.transform.position - transform.forward*50;
			}
			
            // CHILD CAMERA SET UP //////////
            ////////////////////////////////
            ft *= (1f - Level.ActiveLevel.ActiveAircraft.Altitude / 300f);

            // Hysteresis: high resolution below 50, low above 55, and no switch in between, so
            // hovering near one threshold does not flip textures every frame. Each switch forces a
            // render.
            if (Level.ActiveLevel.ActiveAircraft.Altitude < 50 && currentState != ShadowState.High)
            {
                currentState = ShadowState.High;
                childCamera.targetTexture = shadowmapHD;
                proj.material.SetTexture("_ShadowTex", shadowmapHD);
                needRender = true;
            }
            else if (Level.ActiveLevel.ActiveAircraft.Altitude > 55 && currentState != ShadowState.Low)
            {
                currentState = ShadowState.Low;
                childCamera.targetTexture = shadowmapSD;
                proj.material.SetTexture("_ShadowTex", shadowmapSD);
                needRender = true;
            }

			// Re-renders when the rotation relative to the target changes by more than 0.1 as an
			// Euler vector. Otherwise it re-renders every 10/max(1, level) frames with integer
			// division: 10 at levels 0 and 1, 5 at level 2, 3 at level 3.
			if (Vector3.Distance(lastAngle, transform.eulerAngles - target.transform.eulerAngles) > 0.1f)
			{
				needRender = true;			
			}
			else if (Time.frameCount - lastFrame > (10 / Mathf.Max(1, QualitySet.GlobalLevel)))
			{
				needRender = true;
			}

			if (needRender)
			{
				lastFrame = Time.frameCount;
				lastAngle = transform.eulerAngles - target.transform.eulerAngles;
				needRender = false;
				childCamera.Render();
			}

            // Fade is set every frame, even when the map is not re-rendered.
            proj.material.SetFloat("_Fade", ft);

            proj.enabled = true;

        }
        else
        {
            proj.enabled = false;
            // Resetting to Disable makes the next descent reassign a texture and force a render.
            currentState = ShadowState.Disable;
        }
    }

}
