using UnityEngine;

/// <summary>
/// The weather of the level scene: it holds the current RW_Weather, the cloud density that the
/// cloud particles emit by, and the rain, storm or snow effect that follows the aircraft. The
/// object sits in the level scene and must wake before the Level does.
/// </summary>
public class RW_WeatherSet : MonoBehaviour
{
	[HideInInspector]
	public static RW_WeatherSet instance;

	[HideInInspector]
	public RW_Weather currentWeather;

	/// <summary>
	/// Cloud cover 0..1 in quarters: none 0, few 0.25, scattered 0.5, broken 0.75, overcast 1.
	/// </summary>
	[HideInInspector]
	public float cloudDensity = 0f;

	private GameObject precipitation;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Makes the weather current. The effect of the old weather is removed and the one of the new
	/// weather made from Scene/Rain, Scene/Storm or Scene/Snow (Level_Replay finds them by their
	/// instance names). With setTime the sky of the scene, when it has one, moves to the weather's
	/// date and time; the in-game weather editor passes false so that the time the player set stays.
	/// </summary>
	public void LoadWeather(RW_Weather weather, bool setTime)
	{
		currentWeather = weather;
		cloudDensity = (float)weather.CloudType / 4f;

		if (precipitation != null)
		{
			Destroy(precipitation);
			precipitation = null;
		}

		string effect = null;
		if (weather.WeatherType == RW_WeatherType.Rain)
		{
			effect = "Scene/Rain";
		}
		else if (weather.WeatherType == RW_WeatherType.Storm)
		{
			effect = "Scene/Storm";
		}
		else if (weather.WeatherType == RW_WeatherType.Snow)
		{
			effect = "Scene/Snow";
		}
		if (effect != null)
		{
			precipitation = (GameObject)Instantiate(Resources.Load(effect));
		}

		if (setTime && TOD_Sky.Instance != null)
		{
			TOD_Sky.Instance.Cycle.DateTime = weather.Date;
		}
	}

	/// <summary>
	/// True for rain and storm; the wipers and the rain on the cockpit glass follow it.
	/// </summary>
	public bool isRaining()
	{
		return currentWeather.WeatherType == RW_WeatherType.Rain || currentWeather.WeatherType == RW_WeatherType.Storm;
	}
}
