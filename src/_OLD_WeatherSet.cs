using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rolls random fog, wind and cloud values once in Awake and applies them to the scene. The scene
/// must contain objects named Sun, Sun1 and Sun2 with Light components, or Awake throws.
/// </summary>
public class _OLD_WeatherSet : MonoBehaviour
{
	public string Name = string.Empty;
	public Material LightmapShadow = null;
	public Color LightmapColor = Color.white;
	public Material[] IlluminMaterials = null;
	public Shader lightShader = null;
	public Shader nolightShader = null;
	public Vector3 SunDirection = Vector3.zero;
	public float SunIntensity = 0.5f;
	public Material SkyboxMaterial_Top = null;
	public Material SkyboxMaterial_Bottom = null;
	public Material SkyboxMaterial = null;
	public Material BoatTrailMaterial = null;
	public Material CloudsMaterial = null;
	public Material CloudsLayer1Material = null;
	public Material CloudsLayer2Material = null;
	public Material CloudsLayer1aMaterial = null;
	public Material CloudsLayer2aMaterial = null;
	public Material OceanMaterial = null;
	public Color AmbientLightColor = Color.white;
	public Color FogColor = Color.white;
	public Color SunColor = Color.white;
	public Flare SunFlare = null;
	public float lightLevel = 1.0f;
	//fog range
	public float FogMin;
	public float FogMax;
	//speed control
	public float WindMin;
	public float WindMax;
	//simpal duration
	public float WindDurationMin;
	public float WindDurationMax;
	//complex
	public float WindStrenghtMin;
	public float WindStrenghtMax;
	//wind direction range
	public float WindDirectionMin;
	public float WindDirectionMax = 360;
	//clodus height, simple
	public float CloudsHeightMin = 800;
	public float CloudsHeightMax = 2000;
	//clouds layer intensity, complex
	public float CloudsLayerIntensityMin;
	public float CloudsLayerIntensityMax;

	public List<CloudsSetting> CloudsSettings;

	public bool CloudsLayerDouble;

	public bool Lights;
	public bool RandomRain;
	public bool Rain;
	public bool Snow;
	public bool Storm;


	[HideInInspector]
	public static _OLD_WeatherSet ActiveWeatherSet;
	//fog value
	[HideInInspector]
	public float Fog;
	//wind speed
	[HideInInspector]
	public float Wind;
	//wind duration
	[HideInInspector]
	public float WindDuration;
	//wind direction
	[HideInInspector]
	public float WindDirection;
	//wind force
	[HideInInspector]
	public float WindStrenght;
	//cloud height
	[HideInInspector]
	public float CloudsHeight;
	//clouds layer intensity
	[HideInInspector]
	public float CloudsLayerIntensity;
	
	void Awake()
	{
		float temptime = Time.realtimeSinceStartup;

		// Whichever instance wakes last becomes the static ActiveWeatherSet. Fog is used directly
		// as RenderSettings.fogDensity.
		ActiveWeatherSet = this;
		
		//fog random value
		Fog = Random.Range(FogMin, FogMax);
		//clouds layer intensity random value
		CloudsLayerIntensity = Random.Range(CloudsLayerIntensityMin, CloudsLayerIntensityMax);

		//clouds height random value
		CloudsHeight = Random.Range(CloudsHeightMin, CloudsHeightMax);
		//duration
		WindDuration = Random.Range(WindDurationMin, WindDurationMax);
		//strenght
		WindStrenght = Random.Range(WindStrenghtMin, WindStrenghtMax);
		//wind speed
		Wind = Random.Range(WindMin, WindMax);
		//wind direction
		WindDirection = Random.Range(WindDirectionMin, WindDirectionMax);

		//set up sun position
		GameObject.Find("Sun").transform.eulerAngles = SunDirection;
		//set up sun intensity
		GameObject.Find("Sun").GetComponent<Light>().intensity = SunIntensity;
		//set up sun color
		GameObject.Find("Sun").GetComponent<Light>().color = SunColor;
		//turn on or off shadows
		if (QualitySet.RealtimeShadows)
			GameObject.Find("Sun").GetComponent<Light>().shadows = LightShadows.Hard;
		else
			GameObject.Find("Sun").GetComponent<Light>().shadows = LightShadows.None;
		
		//set up sun position
		GameObject.Find("Sun1").transform.eulerAngles = SunDirection;
		//set up sun intensity
		GameObject.Find("Sun1").GetComponent<Light>().intensity = SunIntensity;
		//set up sun color
		GameObject.Find("Sun1").GetComponent<Light>().color = SunColor;
		//set up sun flare
		GameObject.Find("Sun1").GetComponent<Light>().flare = SunFlare;
		
		//set up sun position
		GameObject.Find("Sun2").transform.eulerAngles = SunDirection;
		//set up sun intensity
		GameObject.Find("Sun2").GetComponent<Light>().intensity = SunIntensity;
		//set up sun color
		GameObject.Find("Sun2").GetComponent<Light>().color = SunColor;
		//turn on or off shadows
		if (QualitySet.RealtimeShadows)
			GameObject.Find("Sun2").GetComponent<Light>().shadows = LightShadows.Hard;
		else
			GameObject.Find("Sun2").GetComponent<Light>().shadows = LightShadows.None;
		
		//set up ambient light color
		RenderSettings.ambientLight = AmbientLightColor;
		//set up fog color
		RenderSettings.fogColor = FogColor;
		//set up fog density
		RenderSettings.fogDensity = Fog;
		//set up water material
		foreach(GameObject Go in GameObject.FindGameObjectsWithTag("Water"))
			Go.GetComponent<MeshRenderer>().material = OceanMaterial;
		//set up boat trail material
		foreach(GameObject Go in GameObject.FindGameObjectsWithTag("BoatTrail"))
			Go.GetComponent<ParticleRenderer>().material = BoatTrailMaterial;

		// Rain takes precedence, so if both Rain and Snow are set, only rain is spawned.
		if (Rain)
		{
			Instantiate(Resources.Load("Scene/Rain"));
		}
		else if (Snow)
		{
			Instantiate(Resources.Load("Scene/Snow"));
		}

		// Above level 1, each baked lightmap slot is swapped for a Resources texture, and the slot
		// count stays the same. Otherwise all lightmaps are cleared.
		if (QualitySet.GlobalLevel > 1)
		{
			LightmapData[] lightmaps_ = LightmapSettings.lightmaps;
			for(int i = 0; i < lightmaps_.Length; i++)
			{
				LightmapData lm = new LightmapData();
				// For example, scene "Harbour", Name "Dusk" and slot 0 load
				// "Lightmaps/HarbourDusk0". A missing texture leaves that slot null.
				lm.lightmapFar = (Texture2D)Resources.Load(string.Format("Lightmaps/{0}{1}{2}", Application.loadedLevelName, Name, i));
				lm.lightmapNear = null;
				lightmaps_[i] = lm;
			}
			LightmapSettings.lightmaps =  lightmaps_;
			// LightmapShadow must be assigned whenever the level is above 1.
			LightmapShadow.SetColor("_Color", LightmapColor);
		}
		else
		{
			LightmapSettings.lightmaps = new LightmapData[0];
		}

		// This device model gets a mesh skybox prefab instead of RenderSettings.skybox. The prefab
		// must contain objects named skybox_top and skybox_bottom.
		if (SystemInfo.deviceModel.Contains("SM-T210")){
			Debug.Log(SystemInfo.deviceModel);
			Instantiate(Resources.Load("Scene/SkyBox"), Vector3.zero, Quaternion.identity);
			GameObject.Find("skybox_top").GetComponent<Renderer>().material = SkyboxMaterial_Top;
			GameObject.Find("skybox_bottom").GetComponent<Renderer>().material = SkyboxMaterial_Bottom;
			RenderSettings.skybox = null;
		}else{
			RenderSettings.skybox = SkyboxMaterial;
		}

		// _IFactor gets lightLevel only when Lights is set and the level is above 1, otherwise 0.
		// IlluminMaterials must not be null.
		if (Lights && QualitySet.GlobalLevel > 1)
		{
			foreach(Material mat in IlluminMaterials)
			{
				mat.SetFloat("_IFactor", lightLevel);
			}
		}
		else
		{
			foreach(Material mat in IlluminMaterials)
			{
				mat.SetFloat("_IFactor", 0.0f);
			}
		}
	}

	public void EnableCloudsLayers(bool Enabled)
	{
	}
}
