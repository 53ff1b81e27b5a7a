/*
 * Holds the animated cockpit model and a rain-on-glass particle system, starting or stopping the
 * particles on each UpdateEvery tick to match the weather's rain state; with no particle system it
 * disables itself.
 */
using UnityEngine;

public class CockpitModelReference : UpdateEveryBase {
	
	public GameObject animatedModel;
	
	
	public ParticleSystem GlassRain;
	
	
	// Use this for initialization
	void Awake () {

		if (!GlassRain)
		{
			enabled = false;
		}
	}
	
	private void CockpitActivation()
	{
		// Hands this cockpit model to the active aircraft, which poses its flaps to match the
		// exterior model.
		Level.ActiveLevel.ActiveAircraft.alignCockpitAnimation(animatedModel);
	}
	
	protected override void UpdateEvery ()
	{
		if (RW_WeatherSet.instance.isRaining() && !GlassRain.isPlaying)
		{
			GlassRain.Play();
		}
		else if (!RW_WeatherSet.instance.isRaining() && GlassRain.isPlaying)
        {
			GlassRain.Stop();
		}
	}
}
