/*
 * Manages the weather settings view. InitView loads the saved engine mode and slider values from
 * PlayerPrefs and refreshes the cloud and type labels. The slider callbacks relabel the sliders
 * and adjust the cloud and precipitation sliders against each other. Home writes everything back,
 * sets Master.WeatherEngine and opens the FlightSimulator view.
 */
using UnityEngine;
using System;


public class MenuViewMeteo : MenuView
{
    public UISlider SldMode;
    public UISlider SldTime;
    public UISlider SldClouds;
    public UISlider SldType;
    public UISlider SldWind;
    public GameObject PanelSettings;
    public UILabel LblMeteoEngine;
    public UILabel LblMeteoTime;
    public UILabel LblMeteoClouds;
    public UILabel LblMeteoType;

    public override void InitView()
    {
        base.InitView();

        // The mode slider has three stops: 0, 0.5 and 1 map to the three saved engine strings. Any
        // other saved string leaves the slider where it was.
        switch (PlayerPrefs.GetString("weatherengine", "random"))
        {
            case "real": SldMode.value = 0f; break;
            case "random": SldMode.value = .5f; break;
            case "settings": SldMode.value = 1f; break;
        }
        SldTime.value = PlayerPrefs.GetFloat("weathertime", .5f);
        SldClouds.value = PlayerPrefs.GetFloat("weatherclouds", .2f);
        SldType.value = PlayerPrefs.GetFloat("weathertype", 0f);
        SldWind.value = PlayerPrefs.GetFloat("weatherwind", 0f);

        // Refreshes the labels for the loaded values. MeteoClouds runs first and may reset the
        // type slider; MeteoType may then force full cloud, so a saved pair that doesn't fit is
        // corrected here.
        MeteoClouds();
        MeteoType();

    }


    public void Home()
    {
        // Slider value times 2, floored: 0 to 0.49 gives 0, 0.5 to 0.99 gives 1, and only exactly
        // 1 gives 2. This matches the three stops set in InitView.
        switch (Mathf.FloorToInt(SldMode.value * 2))
        {
            case 0: Master.WeatherEngine = "real"; break;
            case 1: Master.WeatherEngine = "random"; break;
            case 2: Master.WeatherEngine = "settings"; break;
        }
        PlayerPrefs.SetString("weatherengine", Master.WeatherEngine);

        switch (Mathf.FloorToInt(SldTime.value * 2))
        {
            case 0: PlayerPrefs.SetString("weathertime", "day"); break;
            case 1: PlayerPrefs.SetString("weathertime", "dawn"); break;
            case 2: PlayerPrefs.SetString("weathertime", "night"); break;
        }
        PlayerPrefs.SetFloat("weathertime", SldTime.value);

        PlayerPrefs.SetFloat("weatherclouds", SldClouds.value);
        PlayerPrefs.SetFloat("weathertype", SldType.value);
        PlayerPrefs.SetFloat("weatherwind", SldWind.value);

        MenuMaster.instance.LoadView("FlightSimulator");
    }
    public void Mode()
    {
        // The manual settings panel shows only at the slider's far end, the same value that
        // selects case 2 below.
        PanelSettings.SetActive(SldMode.value == 1f);

        switch (Mathf.FloorToInt(SldMode.value * 2))
        {
            case 0: LblMeteoEngine.text = Localization.Get("REAL"); break;
            case 1: LblMeteoEngine.text = Localization.Get("RANDOM"); break;
            case 2: LblMeteoEngine.text = Localization.Get("SETTINGS"); break;
        }
    }

    public void MeteoClouds()
    {
        
        // Five cloud steps come from the value times 4, rounded; for example, 0.6 gives 2.4, which
        // rounds to 2. For every step below overcast (case 4), a type value above 0.25 is reset to
        // 0, so precipitation and thick fog need a fully clouded sky.
        switch (Mathf.RoundToInt(SldClouds.value * 4))
        {
            case 0: LblMeteoClouds.text = Localization.Get("meteo_CLOUDSNONE"); 
                if(SldType.value>.25f)SldType.value =0;
                break;
            case 1: LblMeteoClouds.text = Localization.Get("meteo_CLOUDSFEW"); 
                if (SldType.value > .25f) SldType.value = 0;
                break;
            case 2: LblMeteoClouds.text = Localization.Get("meteo_CLOUDSSCATTERED"); 
                if (SldType.value > .25f) SldType.value = 0;
                break;
            case 3: LblMeteoClouds.text = Localization.Get("meteo_CLOUDSBROKEN"); 
                if (SldType.value > .25f) SldType.value = 0;
                break;
            case 4: LblMeteoClouds.text = Localization.Get("meteo_CLOUDSOVERCAST"); break;
        }
    }
    public void MeteoType()
    {
        
        // Five type steps, also rounded from the value times 4. Rain, storm and snow (steps 2 to
        // 4, for example a value of 0.5) push the cloud slider to 1, the overcast step.
        switch (Mathf.RoundToInt(SldType.value * 4))
        {
            case 0: LblMeteoType.text = Localization.Get("meteo_NORMAL"); break;
            case 1: LblMeteoType.text = Localization.Get("meteo_FOG"); break;
            case 2: LblMeteoType.text = Localization.Get("meteo_RAIN"); SldClouds.value=1f; break;
            case 3: LblMeteoType.text = Localization.Get("meteo_STORM"); SldClouds.value=1f; break;
            case 4: LblMeteoType.text = Localization.Get("meteo_SNOW"); SldClouds.value=1f; break;
        }
    }
    public void MeteoTime()
    {
        // Maps the slider's 0 to 1 range onto whole hours 0 to 24, padded to two digits; for
        // example, 0.5 gives 12, shown as 12:00 after the localized time word.
        LblMeteoTime.text = String.Format("{0} UTC {1:00}:00", Localization.Get("TIME"), Mathf.RoundToInt(SldTime.value * 24));
    }
}
