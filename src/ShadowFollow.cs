using UnityEngine;

/// <summary>
/// The aircraft's shadow object of the level (Level.Shadow, "aircrafts/{model}_Shadow"): it keeps
/// itself on the active aircraft, so the shadow it casts goes with it. In a replay a far camera asks
/// for the low shadow (SetLowShadow), which turns the shadow of its lights to hard shadows; the
/// follow camera asks for the normal one again, which gives the lights back their own setting.
/// </summary>
public class ShadowFollow : MonoBehaviour
{
	private Light[] lights;
	private LightShadows[] normalShadows;

	void Awake()
	{
		lights = GetComponentsInChildren<Light>(true);
		normalShadows = new LightShadows[lights.Length];
		for (int i = 0; i < lights.Length; i++)
		{
			normalShadows[i] = lights[i].shadows;
		}
	}

	void LateUpdate()
	{
		if (Level.ActiveLevel == null || Level.ActiveLevel.ActiveAircraft == null)
		{
			return;
		}
		transform.position = Level.ActiveLevel.ActiveAircraft.transform.position;
	}

	public void SetLowShadow(bool low)
	{
		for (int i = 0; i < lights.Length; i++)
		{
			if (normalShadows[i] != LightShadows.None)
			{
				lights[i].shadows = low ? LightShadows.Hard : normalShadows[i];
			}
		}
	}
}
