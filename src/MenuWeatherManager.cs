using UnityEngine;

/// <summary>
/// The weather box of the pause and result screens: the icon and the description of the weather
/// the play is flown in (type, clouds, UTC time and wind), as the free-flight menu shows a weather
/// set up in the settings.
/// </summary>
public class MenuWeatherManager : MonoBehaviour {

	public UISprite weatherIcon;
	public UILabelWriter weatherText;

	public void initFromMission(MissionSummary mission, bool animated)
	{
		initFromWeather(mission.weatherCondition, animated);
	}

	public void initFromChallenger(ChallengerBase challenger, bool animated)
	{
		initFromWeather(challenger.weatherCondition, animated);
	}

	public void initFromFastLand(FastLand fastLand, bool animated)
	{
		initFromWeather(fastLand.weatherCondition, animated);
	}

	public void initFromFlightSimulator(FlightSimulator flightSimulator, bool animated)
	{
		initFromWeather(flightSimulator.weatherCondition, animated);
	}

	private void initFromWeather(RW_Weather weather, bool animated)
	{
		weatherIcon.spriteName = weather.getMeteoIcon();
		weatherText.setText(weather.getMeteoDescription() + "\n\n" + string.Format(Localization.Get("meteo_wind"), (int)weather.Wind), animated);
	}
}
