/*
 * Describes challenge weather as a time of day, wind, and one weather state that init turns into
 * rain, snow, fog and cloud values. Conditions come from explicit arguments, from random rolls in
 * the parameterless constructor, or from saved PlayerPrefs in GetFromSettings. getMeteoIcon and
 * getWeatherSetString turn the stored state back into name strings.
 */
using System;
using UnityEngine;

public class _OLD_ChallengerWeatherCondition
{
	public WeatherHours hours;
	public float Wind;
	public float WindDirection;
	public float Clouds;
	public float CloudsHeight = 0.7f;
	public float Fog;
	public bool Storm;
	public bool Rain;
	public bool Snow;
	public int weatherTemplate;

	public WeatherState weatherState;
	public enum WeatherHours
	{
		DAWN = 0,
		DAY = 1,
		NIGHT = 2
	}

	public enum WeatherState
	{
		NORMAL = 0,
		RAIN = 1,
		SNOW = 2,
		FOG = 3,
		CLOUDS = 4,
		CLOUDSANDFOG = 5
	}

	public _OLD_ChallengerWeatherCondition(WeatherHours _hours)
	{
		// The time-of-day-only constructor gives calm, clear weather.
		init(_hours, 0f, 0f, WeatherState.NORMAL, 0);
	}

	public _OLD_ChallengerWeatherCondition(WeatherHours _hours, float _wind, float _windDirection, WeatherState ws)
	{
		init(_hours, _wind, _windDirection, ws, 0);
	}

	public _OLD_ChallengerWeatherCondition(WeatherHours _hours, float _wind, float _windDirection, WeatherState ws, int _weatherTemplate)
	{
		init(_hours, _wind, _windDirection, ws, _weatherTemplate);
	}

	public _OLD_ChallengerWeatherCondition()
	{
		WeatherHours hours1;
		float p1 = 0f;
		float p2 = 0f;
		WeatherState ws = WeatherState.NORMAL;
		int wt = 0;
		// set the time of day
		if (UnityEngine.Random.Range(0, 100) > 90)
		{
			hours1 = WeatherHours.NIGHT;
		}
		else if (UnityEngine.Random.Range(0, 100) > 70)
		{
			hours1 = WeatherHours.DAY;
		}
		else
		{
			hours1 = WeatherHours.DAWN;
		}

		// calculate the wind
		p1 = 0f;
		// Later rolls override earlier ones, so the strongest band that hits wins; with none
		// hitting there is no wind, and the direction stays 0.
		if (UnityEngine.Random.Range(0, 500) > 400)
		{
			p1 = UnityEngine.Random.Range(5, 10);
		}
		if (UnityEngine.Random.Range(0, 1000) > 900)
		{
			p1 = UnityEngine.Random.Range(10, 15);
		}
		if (UnityEngine.Random.Range(0, 4000) > 3900)
		{
			p1 = UnityEngine.Random.Range(15, 25);
		}

		wt = 0;
		//random generation of clouds
		ws = WeatherState.NORMAL;
		// Each roll can overwrite the state before it, so clouds, checked last, end up as the
		// result about 40 percent of the time whatever came before.
		if (UnityEngine.Random.Range(0, 1000) < 100)
		{
			ws = WeatherState.SNOW;
		}
		if (UnityEngine.Random.Range(0, 1000) < 100)
		{
			ws = WeatherState.FOG;
		}
		if (UnityEngine.Random.Range(0, 1000) < 100)
		{
			ws = WeatherState.CLOUDSANDFOG;
		}
		if (UnityEngine.Random.Range(0, 1000) < 250)
		{
			ws = WeatherState.RAIN;
		}
		if (UnityEngine.Random.Range(0, 1000) < 400)
		{
			ws = WeatherState.CLOUDS;
		}
		if (ws == WeatherState.RAIN)
		{
			if (UnityEngine.Random.Range(0, 1000) > 900)
			{
				weatherTemplate = (UnityEngine.Random.Range(0, 2) + 1);
			}
		}

		init(hours1, p1, p2, ws, wt);
	}

	/// <summary>
	/// Flags and levels are only set for the matching state, so a NORMAL state keeps the field
	/// defaults; every other state sets Clouds to 0.75.
	/// </summary>
	private void init(WeatherHours _hours, float _wind, float _windDirection, WeatherState ws, int _weatherTemplate)
	{
		hours = _hours;
		Wind = _wind;
		WindDirection = _windDirection;
		weatherTemplate = _weatherTemplate;
		weatherState = ws;
		if (ws == WeatherState.RAIN)
		{
			Rain = true;
			Clouds = 0.75f;
		}
		if (ws == WeatherState.SNOW)
		{
			Snow = true;
			Fog = 1f;
			Clouds = 0.75f;
		}
		if (ws == WeatherState.FOG || ws == WeatherState.CLOUDSANDFOG)
		{
			Fog = 3f;
			Clouds = 0.75f;
		}
		if (ws == WeatherState.CLOUDS || ws == WeatherState.CLOUDSANDFOG)
		{
			Clouds = 0.75f;
		}
	}

	/// <summary>
	/// Combines the time of day and state into a name such as day_rain or night_clouds_fog; NORMAL
	/// adds nothing.
	/// </summary>
	public string getMeteoIcon()
	{
		string weather = "dawn";
		if (hours == _OLD_ChallengerWeatherCondition.WeatherHours.DAY)
		{
			weather = "day";
		}
		if (hours == _OLD_ChallengerWeatherCondition.WeatherHours.NIGHT)
		{
			weather = "night";
		}
		switch (weatherState)
		{
			case _OLD_ChallengerWeatherCondition.WeatherState.CLOUDS:
				weather = weather + "_clouds";
				break;
			case _OLD_ChallengerWeatherCondition.WeatherState.CLOUDSANDFOG:
				weather = weather + "_clouds_fog";
				break;
			case _OLD_ChallengerWeatherCondition.WeatherState.FOG:
				weather = weather + "_fog";
				break;
			case _OLD_ChallengerWeatherCondition.WeatherState.RAIN:
				weather = weather + "_rain";
				break;
			case _OLD_ChallengerWeatherCondition.WeatherState.SNOW:
				weather = weather + "_snow";
				break;
			case _OLD_ChallengerWeatherCondition.WeatherState.NORMAL:
				//nothing
				break;
		}
		return weather;
	}

	/// <summary>
	/// Dawn and day become OVERCAST when Clouds exceeds 0.7, which holds for any state other than
	/// NORMAL; night is always NIGHT.
	/// </summary>
	public string getWeatherSetString()
	{
		string weather = "DAY";
		if ((int)this.hours == (int)WeatherHours.DAWN)
		{
			if (this.Clouds > 0.7f)
			{
				weather = "OVERCAST";
			}
			else
			{
				weather = "DAWN";
			}
		}
		if (this.hours == WeatherHours.DAY)
		{
			if (this.Clouds > 0.7f)
			{
				weather = "OVERCAST";
			}
			else
			{
				weather = "DAY";
			}
		}
		if (this.hours == WeatherHours.NIGHT)
		{
			weather = "NIGHT";
		}
		return weather;
	}

	public static _OLD_ChallengerWeatherCondition GetFromSettings()
	{
		WeatherHours newHours;
		// The stored 0 to 1 value is scaled by 20 and truncated, so the default 0.2 gives a wind
		// of 4.
		float newWind = (int)(PlayerPrefs.GetFloat("weatherwind", 0.2f) * 20f);
		float newWindDirection = UnityEngine.Random.Range(0f, 360f);
		float newClouds = PlayerPrefs.GetFloat("weatherclouds", 0.3f);
		float newFog = PlayerPrefs.GetFloat("weatherfog", 0.1f) * 3f;
		bool isRain;
		// Both branches give rain, so any cloud setting of 0.7 or more means rain and skips the
		// fog checks.
		if (newClouds >= 0.8f)
		{
			isRain = true;
		}
		else if (newClouds >= 0.7f && newClouds < 0.8f)
		{
			isRain = true;
		}
		else
		{
			isRain = false;
		}

		if (PlayerPrefs.GetString("weathertime", "day") == "dawn")
		{
			newHours = WeatherHours.DAWN;
		}
		else if (PlayerPrefs.GetString("weathertime", "day") == "night")
		{
			newHours = WeatherHours.NIGHT;
		}
		else
		{
			newHours = WeatherHours.DAY;
		}

		WeatherState ws = WeatherState.NORMAL;
		if (isRain)
		{
			ws = WeatherState.RAIN;
		}
		else if (newFog >= 1.5f && newClouds > 0.5f)
		{
			ws = WeatherState.CLOUDSANDFOG;
		}
		else if (newFog >= 1.5f)
		{
			ws = WeatherState.FOG;
		}
		else if (newClouds > 0.5f)
		{
			ws = WeatherState.CLOUDS;
		}
		// Only the chosen state reaches init, so the saved cloud and fog amounts are replaced by
		// the fixed levels init sets for that state.
		return new _OLD_ChallengerWeatherCondition(newHours, newWind, newWindDirection, ws);
	}
}
