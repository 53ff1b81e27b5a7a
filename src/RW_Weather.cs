using UnityEngine;
using System;

/// <summary>
/// One weather condition: the UTC date and time of day, what is in the air, the cloud cover and
/// its base, the wind and the icing template. It is placed at the airport whose ident it names,
/// so the weather stations of RW_Main can be found by position. The wind direction is measured
/// from the runway heading of the play (the levels add it to the ILS heading).
/// </summary>
public class RW_Weather
{
	public string Ident;
	public float Latitude;
	public float Longitude;

	/// <summary>
	/// UTC date and time of day.
	/// </summary>
	public DateTime Date;

	public RW_WeatherType WeatherType;
	public RW_CloudType CloudType;

	/// <summary>
	/// Height of the cloud base in metres: rain falls below it (RainFollow) and the downbursts of
	/// the weather template happen below it (Aircraft).
	/// </summary>
	public int CloudsBase;

	/// <summary>
	/// Wind force; the catalogues and the random weather stay below 25, the in-game dial goes to 30.
	/// </summary>
	public float Wind;
	public float WindDirection;

	/// <summary>
	/// Icing and downburst template that the aircraft's WeatherManager reads; 0 is none.
	/// </summary>
	public int WeatherTemplate;

	public RW_Weather(float hour, RW_WeatherType weatherType, RW_CloudType cloudType, int cloudsBase, int wind, int windDirection, string ident)
	{
		Init(hour, weatherType, cloudType, cloudsBase, wind, windDirection, ident, 0, DateTime.UtcNow.Date);
	}

	public RW_Weather(float hour, RW_WeatherType weatherType, RW_CloudType cloudType, int cloudsBase, int wind, int windDirection, string ident, int weatherTemplate)
	{
		Init(hour, weatherType, cloudType, cloudsBase, wind, windDirection, ident, weatherTemplate, DateTime.UtcNow.Date);
	}

	public RW_Weather(float hour, RW_WeatherType weatherType, RW_CloudType cloudType, int cloudsBase, int wind, int windDirection, string ident, int weatherTemplate, DateTime date)
	{
		Init(hour, weatherType, cloudType, cloudsBase, wind, windDirection, ident, weatherTemplate, date);
	}

	/// <summary>
	/// The hour is a UTC time of day in hours, e.g. 7.5 is 07:30 on the given date.
	/// </summary>
	private void Init(float hour, RW_WeatherType weatherType, RW_CloudType cloudType, int cloudsBase, int wind, int windDirection, string ident, int weatherTemplate, DateTime date)
	{
		Date = date.Date.AddSeconds(Math.Round(hour * 3600.0));
		WeatherType = weatherType;
		CloudType = cloudType;
		CloudsBase = cloudsBase;
		Wind = wind;
		WindDirection = windDirection;
		Ident = ident;
		WeatherTemplate = weatherTemplate;

		// A weather with no airport (random or from the settings) stays at 0,0.
		if (!string.IsNullOrEmpty(ident))
		{
			RW_Airport airport = RW_Main.getAirport(ident);
			if (airport != null)
			{
				Latitude = airport.Latitude;
				Longitude = airport.Longitude;
			}
		}
	}

	public RW_Weather Clone()
	{
		return (RW_Weather)MemberwiseClone();
	}

	/// <summary>
	/// Moves the weather to the given UTC date and time, e.g. the real time for real weather.
	/// </summary>
	public void UpdateDateTimeTo(DateTime dateTime)
	{
		Date = dateTime;
	}

	/// <summary>
	/// Cloud base of each weather type, as the in-game weather presets set it.
	/// </summary>
	private static int CloudsBaseFor(RW_WeatherType weatherType)
	{
		switch (weatherType)
		{
			case RW_WeatherType.Fog:
				return 1500;
			case RW_WeatherType.Rain:
			case RW_WeatherType.Storm:
				return 2000;
			case RW_WeatherType.Snow:
				return 4000;
			default:
				return 3000;
		}
	}

	/// <summary>
	/// Random weather. Like the old random weather, each check draws a fresh number and a later
	/// hit overrides an earlier one: clouds (40%) beat rain, rain beats fog with clouds, and so on
	/// down to snow. The wind direction is any angle from the runway.
	/// </summary>
	public static RW_Weather GetRandom()
	{
		// time of day: mostly early light, sometimes full day, seldom night
		float hour;
		if (UnityEngine.Random.Range(0, 100) > 90)
		{
			hour = UnityEngine.Random.Range(20f, 24f);
		}
		else if (UnityEngine.Random.Range(0, 100) > 70)
		{
			hour = UnityEngine.Random.Range(9f, 17f);
		}
		else
		{
			hour = UnityEngine.Random.Range(5f, 9f);
		}

		// wind: the strongest band that fires wins
		int wind = 0;
		if (UnityEngine.Random.Range(0, 500) > 400)
		{
			wind = UnityEngine.Random.Range(5, 10);
		}
		if (UnityEngine.Random.Range(0, 1000) > 900)
		{
			wind = UnityEngine.Random.Range(10, 15);
		}
		if (UnityEngine.Random.Range(0, 4000) > 3900)
		{
			wind = UnityEngine.Random.Range(15, 25);
		}

		RW_WeatherType weatherType = RW_WeatherType.Clear;
		RW_CloudType cloudType = (UnityEngine.Random.Range(0, 2) == 0) ? RW_CloudType.None : RW_CloudType.Few;
		if (UnityEngine.Random.Range(0, 1000) < 100)
		{
			weatherType = RW_WeatherType.Snow;
			cloudType = RW_CloudType.Overcast;
		}
		if (UnityEngine.Random.Range(0, 1000) < 100)
		{
			weatherType = RW_WeatherType.Fog;
			cloudType = RW_CloudType.None;
		}
		if (UnityEngine.Random.Range(0, 1000) < 100)
		{
			weatherType = RW_WeatherType.Fog;
			cloudType = RW_CloudType.Overcast;
		}
		if (UnityEngine.Random.Range(0, 1000) < 250)
		{
			weatherType = RW_WeatherType.Rain;
			cloudType = RW_CloudType.Overcast;
		}
		if (UnityEngine.Random.Range(0, 1000) < 400)
		{
			weatherType = RW_WeatherType.Clear;
			cloudType = (UnityEngine.Random.Range(0, 2) == 0) ? RW_CloudType.Scattered : RW_CloudType.Broken;
		}

		return new RW_Weather(hour, weatherType, cloudType, CloudsBaseFor(weatherType), wind, UnityEngine.Random.Range(0, 360), null);
	}

	/// <summary>
	/// The weather that the player set in MenuViewMeteo. Each slider is 0..1: the time gives the
	/// UTC hour 0..24, the clouds and the type one of five steps each, and the wind force is the
	/// slider times 20, truncated (0.2 gives 4). The wind direction is drawn at random.
	/// </summary>
	public static RW_Weather GetFromSettings()
	{
		float hour = Mathf.RoundToInt(PlayerPrefs.GetFloat("weathertime", .5f) * 24) % 24;
		RW_CloudType cloudType = (RW_CloudType)Mathf.RoundToInt(PlayerPrefs.GetFloat("weatherclouds", .2f) * 4);
		RW_WeatherType weatherType = (RW_WeatherType)Mathf.RoundToInt(PlayerPrefs.GetFloat("weathertype", 0f) * 4);
		int wind = (int)(PlayerPrefs.GetFloat("weatherwind", 0f) * 20f);

		return new RW_Weather(hour, weatherType, cloudType, CloudsBaseFor(weatherType), wind, UnityEngine.Random.Range(0, 360), null);
	}

	/// <summary>
	/// Time of day of the icons: "night", "dawn" or "day", from the local hour (UTC plus 1 hour
	/// each 15 degrees of longitude). With icon the sprite prefix "icon_meteo_" comes first, e.g.
	/// "icon_meteo_dawn".
	/// </summary>
	public string getMeteoIconPrefix(bool icon)
	{
		float localHour = (float)Date.TimeOfDay.TotalHours + (int)(Longitude / 15);
		localHour = (localHour + 24) % 24;

		string timeOfDay = "day";
		if (localHour < 5 || localHour >= 20)
		{
			timeOfDay = "night";
		}
		else if (localHour < 8 || localHour >= 17)
		{
			timeOfDay = "dawn";
		}

		return (icon ? "icon_meteo_" : string.Empty) + timeOfDay;
	}

	/// <summary>
	/// Sprite of this weather: the time-of-day prefix and the suffix of the matching in-game preset
	/// (see InGameMeteoEditor), e.g. "icon_meteo_day_clouds_fog".
	/// </summary>
	public string getMeteoIcon()
	{
		string suffix;
		if (WeatherType == RW_WeatherType.Snow)
		{
			suffix = "_snow";
		}
		else if (WeatherType == RW_WeatherType.Storm)
		{
			suffix = "_storm";
		}
		else if (WeatherType == RW_WeatherType.Rain)
		{
			suffix = "_rain";
		}
		else if (WeatherType == RW_WeatherType.Fog)
		{
			suffix = (CloudType == RW_CloudType.None || CloudType == RW_CloudType.Few) ? "_fog" : "_clouds_fog";
		}
		else if (CloudType == RW_CloudType.None || CloudType == RW_CloudType.Few)
		{
			suffix = string.Empty;
		}
		else if (CloudType == RW_CloudType.Scattered)
		{
			suffix = "_clouds";
		}
		else
		{
			suffix = "_clouds2";
		}
		return getMeteoIconPrefix(true) + suffix;
	}

	/// <summary>
	/// Localized text: the weather type, the cloud cover and the UTC time, one a line, with the
	/// keys of MenuViewMeteo.
	/// </summary>
	public string getMeteoDescription()
	{
		string[] typeKeys = { "meteo_NORMAL", "meteo_FOG", "meteo_RAIN", "meteo_STORM", "meteo_SNOW" };
		string[] cloudKeys = { "meteo_CLOUDSNONE", "meteo_CLOUDSFEW", "meteo_CLOUDSSCATTERED", "meteo_CLOUDSBROKEN", "meteo_CLOUDSOVERCAST" };

		return Localization.Get(typeKeys[(int)WeatherType]) + "\n"
			+ Localization.Get(cloudKeys[(int)CloudType]) + "\n"
			+ String.Format("{0} UTC {1:00}:{2:00}", Localization.Get("TIME"), Date.Hour, Date.Minute);
	}
}
