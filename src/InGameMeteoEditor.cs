/*
 * Drives the in-game weather and wind panel. On enable it maps the current weather to one of eight
 * meteo buttons and draws the buttons. It then switches between three modes (meteo, wind force,
 * wind direction), which set highlight colours and alphas. Picking a button loads a changed clone
 * of the current weather, and the wind rotors push force and direction into the active level. An
 * idle timer, scaled by timeCloseActive, closes the panel through InGameView after 2.5 units, and
 * every user action resets it.
 */
using UnityEngine;
using System;

public class InGameMeteoEditor : MonoBehaviour {
	
	public Transform[] MeteoButtonHandle;
	public int currentMeteoSelected;
	public UIWidget MeteoZone;
	public UIWidget WindZone;
	public UIWidget WindForce;
	public UISprite WindSign;
	public UIWidget[] WindForceBackgrounds;
	public UIWidget WindDirectionBackground;
	
	public UILabel WindForceLabel;
	
	public MenuViewInGame InGameView;
	public Mode currentMode;
	
	public enum Mode {
		Meteo,
		WindForce,
		WindDirection
	}
	
    public Color MeteoButtonSelected = new Color( 9.0f / 255.0f, 65.0f / 255.0f, 88.0f / 255.0f, 1);
    public Color MeteoButtonUnselected = new Color( 9.0f / 255.0f, 65.0f / 255.0f, 88.0f / 255.0f, 0.75f);
	
	/// <summary>
	/// Grows by deltaTime times timeCloseActive each frame, so a rate of 0 stops the auto-close and
	/// 0.2 stretches it to 12.5 seconds.
	/// </summary>
	private float timeFromCloseProposal = 0f;
	private float timeCloseActive = 0f;
	
	void Awake() {
		
	}
	
	public GUI_CurrentWeather_Sprite CurrentWeatherSprite;
	
	
	void OnEnable() {
		RW_Weather weather = RW_WeatherSet.instance.currentWeather;
		
        // Precipitation decides first; otherwise fog with no or few clouds gives 4, other fog
        // gives 3, and non-fog weather maps by cloud cover to 0, 1 or 2.
        if ( weather.WeatherType == RW_WeatherType.Snow ) {
			currentMeteoSelected = 6;
		} else if ( weather.WeatherType == RW_WeatherType.Storm ) {
			currentMeteoSelected = 7;
		} else if ( weather.WeatherType == RW_WeatherType.Rain ) {
			currentMeteoSelected = 5;
		} else {
			if ( ( weather.WeatherType == RW_WeatherType.Fog ) && ( weather.CloudType == RW_CloudType.None || weather.CloudType == RW_CloudType.Few ) ) {
				currentMeteoSelected = 4;
			} else if ( weather.WeatherType == RW_WeatherType.Fog ) {
				currentMeteoSelected = 3;
			} else if ( weather.CloudType == RW_CloudType.None || weather.CloudType == RW_CloudType.Few ) {
				currentMeteoSelected = 0;
			} else if ( weather.CloudType == RW_CloudType.Scattered ) {
				currentMeteoSelected = 1;
			} else {
				currentMeteoSelected = 2;
			}
		}
		

		UpdateWindForceGraphics();
		
		timeFromCloseProposal = 0;
		timeCloseActive = 0;
		
		refreshButtonGraphics();
		ViewMeteoInterface();
		// Set after ViewMeteoInterface, which zeroes the rate, so the panel closes on its own only
		// after about 12.5 seconds of idling.
		timeCloseActive = 0.2f;
		
	}
	
	void UpdateWindForceGraphics() {
		// Example: a WindForce of 12 gives (12 + 2.5) / 5 = 2.9, truncated to "wind-2"; the index
		// is clamped to 0..6.
		WindSign.spriteName = string.Format("wind-{0}", (int)Mathf.Clamp( (Level.ActiveLevel.WindForce + 2.5f) / 5.0f, 0f, 6f ));
		
		WindForceLabel.text = string.Format(Localization.Get("meteo_wind"), (int)Level.ActiveLevel.WindForce);
	}
	
	public void WindDirectionChange(float newAngle) {
		timeFromCloseProposal = 0;
		Level.ActiveLevel.UpdateWindSetting(Level.ActiveLevel.WindForce, newAngle);
	}
	
	
	public void WindForceChange(float amount) {
		timeFromCloseProposal = 0;
		// amount arrives as 0..1 from the force rotor, so wind force spans 0..30.
		Level.ActiveLevel.UpdateWindSetting(amount * 30, Level.ActiveLevel.WindWorldDirection);
		UpdateWindForceGraphics();
	}
	
	void Update() {
		timeFromCloseProposal += Time.deltaTime * timeCloseActive;
		if ( timeFromCloseProposal > 2.5f ) {
			EscZonePressed();
		}
	}
	
	void setMeteoButton(int index, bool value, bool enabled) {
		// Suffixes are indexed by button index, so index must stay within 0..7.
		string[] icons = { "", "_clouds", "_clouds2", "_clouds_fog", "_fog", "_rain", "_snow", "_storm" };

		string meteoIconName = RW_WeatherSet.instance.currentWeather.getMeteoIconPrefix(true) + icons[ index ];
		
		MeteoButtonHandle[ index ].Find("Sfondo").GetComponent<UIWidget>().color = (value && enabled) ? MeteoButtonSelected : MeteoButtonUnselected;

		UISprite meteoSprite = MeteoButtonHandle[ index ].Find("MeteoSprite").GetComponent<UISprite>();
		meteoSprite.color = (value && enabled) ? Color.green : Color.white;
		meteoSprite.spriteName = meteoIconName;
		// The selected button is raised from y 182 to 190 and scaled by 1.2; none is highlighted
		// outside meteo mode.
		MeteoButtonHandle[ index ].transform.localPosition = Vector3.up * ((value && enabled) ? 190 : 182);
		MeteoButtonHandle[ index ].transform.localScale = new Vector3(1, 1, 1) * ((value && enabled) ? 1.2f : 1);
	}
	
	void refreshButtonGraphics() {
		for (int i = 0; i < MeteoButtonHandle.Length; i++) {
			setMeteoButton(i, (i == currentMeteoSelected), currentMode == Mode.Meteo );
		}
	}
	
	public void SelectMeteoIndex(int index) {
		Debug.Log("Select Meteo Index");
		
		// A tap while in a wind mode only returns to meteo mode and does not change the weather.
		if (currentMode != Mode.Meteo) {
			ViewMeteoInterface();
			return;
		}
		
		currentMeteoSelected = index;
		refreshButtonGraphics();
		         
		// After a pick, the panel auto-closes at full rate, 2.5 seconds after the last action.
		timeCloseActive = 1f;
		timeFromCloseProposal = 0;
		
		// Edits go to a copy, which LoadWeather then applies; an index outside 0..7 loads the copy
		// unchanged.
		RW_Weather new_weather = RW_WeatherSet.instance.currentWeather.Clone();
		
		if ( index == 0 ) {
			new_weather.CloudType = RW_CloudType.None;
			new_weather.WeatherType = RW_WeatherType.Clear;
			new_weather.CloudsBase = 3000;
		} else if ( index == 1 ) {
			new_weather.CloudType = RW_CloudType.Scattered;
			new_weather.WeatherType = RW_WeatherType.Clear;
			new_weather.CloudsBase = 3000;
		} else if ( index == 2 ) {
			new_weather.CloudType = RW_CloudType.Overcast;
			new_weather.WeatherType = RW_WeatherType.Clear;
			new_weather.CloudsBase = 3000;
		} else if ( index == 3 ) {
			new_weather.CloudType = RW_CloudType.Overcast;
			new_weather.WeatherType = RW_WeatherType.Fog;
			new_weather.CloudsBase = 1500;
		} else if ( index == 4 ) {
			new_weather.CloudType = RW_CloudType.None;
			new_weather.WeatherType = RW_WeatherType.Fog;
			new_weather.CloudsBase = 1500;
		} else if ( index == 5 ) {
			new_weather.CloudType = RW_CloudType.Overcast;
			new_weather.WeatherType = RW_WeatherType.Rain;
			new_weather.CloudsBase = 2000;
		} else if ( index == 6 ) {
			new_weather.CloudType = RW_CloudType.Overcast;
			new_weather.WeatherType = RW_WeatherType.Snow;
			new_weather.CloudsBase = 4000;
		} else if ( index == 7 ) {
			new_weather.CloudType = RW_CloudType.Overcast;
			new_weather.WeatherType = RW_WeatherType.Storm;
			new_weather.CloudsBase = 2000;
		}
		
		RW_WeatherSet.instance.LoadWeather(new_weather, false);
		CurrentWeatherSprite.UpdateNow();
	}
	
	public void ViewMeteoInterface() {
		
		// Every mode switch zeroes the close rate, so the panel then stays open until closed
		// another way.
		timeCloseActive = timeFromCloseProposal = 0;
		currentMode = Mode.Meteo;
		
		MeteoZone.alpha = 1.0f;
		WindZone.alpha = 0.25f;
		
		WindForce.color = Color.white;
		WindSign.color = Color.white;
		refreshButtonGraphics();
		
		foreach ( UIWidget widget in WindForceBackgrounds ) {
			widget.color = (MeteoButtonSelected);
		}
		
		WindDirectionBackground.color = MeteoButtonSelected;
	}
	
	public void ViewWindForceInterface() {
		timeCloseActive = timeFromCloseProposal = 0;
		currentMode = Mode.WindForce;
		
		MeteoZone.alpha = 0.25f;
		WindZone.alpha = 1f;
		
		WindForce.color = Color.green;
		WindSign.color = Color.green;
		refreshButtonGraphics();

		foreach ( UIWidget widget in WindForceBackgrounds ) {
			widget.color = MeteoButtonSelected;
		}
		
		WindDirectionBackground.color = MeteoButtonUnselected;
	}
	
		
	public void ViewWindDirectionInterface() {
		
		timeCloseActive = timeFromCloseProposal = 0;
		currentMode = Mode.WindDirection;
		MeteoZone.alpha = 0.25f;
		WindZone.alpha = 1f;
		WindForce.color = new Color(1, 1, 1, 0.5f);
		WindSign.color = Color.green;
		refreshButtonGraphics();

        foreach ( UIWidget widget in WindForceBackgrounds ) {
			widget.color = MeteoButtonUnselected;
		}
		
		WindDirectionBackground.color = MeteoButtonSelected;
	}
	
	public void EscZonePressed() {
		InGameView.HideMeteoInterface();
	}
	
	
}
