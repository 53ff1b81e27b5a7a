using UnityEngine;

/// <summary>
/// Weather hazards met by the aircraft, from the weather template of the flight
/// (RW_Weather.WeatherTemplate, given to initFromWheaterTemplate when the level loads): 0 is plain
/// weather; 1 is freezing rain, which ices the aircraft (DamagesManager.IceCondition); 2 is a
/// thunderstorm and 3 to 5 are rougher air, each giving targetRisk, the chance per physics step of
/// a downburst while below the cloud base (Aircraft.UpdateVolo).
/// </summary>
public class WeatherManager : MonoBehaviour
{
	[System.Serializable]
	public class Template
	{
		public bool icing;
		public float risk;

		public Template(bool icing, float risk)
		{
			this.icing = icing;
			this.risk = risk;
		}
	}

	public Template[] templates = new Template[]
	{
		new Template(false, 0f),
		new Template(true, 0f),
		new Template(false, 0.2f),
		new Template(false, 0.1f),
		new Template(false, 0.15f),
		new Template(false, 0.25f)
	};

	[HideInInspector]
	public float targetRisk;

	public void initFromWheaterTemplate(int weatherTemplate)
	{
		Template template = templates[weatherTemplate];
		targetRisk = template.risk;
		if (template.icing)
		{
			GetComponentInParent<AircraftBase>().damageManager.IceCondition = true;
		}
	}
}
