using UnityEngine;

/// <summary>
/// The icon of the current weather (RW_WeatherSet.currentWeather, RW_Weather.getMeteoIcon) on its
/// UISprite: set when it is shown, and again by UpdateNow when the in-game weather editor loads
/// another preset.
/// </summary>
public class GUI_CurrentWeather_Sprite : MonoBehaviour
{
	void OnEnable()
	{
		UpdateNow();
	}

	public void UpdateNow()
	{
		GetComponent<UISprite>().spriteName = RW_WeatherSet.instance.currentWeather.getMeteoIcon();
	}
}
