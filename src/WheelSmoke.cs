/*
 * Emits a 0.5 s smoke burst from a child ParticleEmitter when a wheel touches down. The component
 * arms once the aircraft state is ATERRA. It then fires on a ground hit against one of the named
 * surfaces during play, or on ATERRA during replay, and each burst disarms it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WheelSmoke : MonoBehaviour {
	WheelCollider wheelCollider;
	ParticleEmitter smokeParticleEmitter;
	float timeLeft;
	bool armed;
	static Dictionary<string,int> ys;
	
	void Awake()
	{
        smokeParticleEmitter = transform.GetComponentInChildren<ParticleEmitter>();
		wheelCollider = transform.GetComponent<WheelCollider>();
	}

    public void Emit(Color color)
    {
		// Starts the 0.5 s countdown; Update switches emission off once it runs out.
		timeLeft = 0.5f;
		smokeParticleEmitter.emit = true;
	}

	void Update()
	{
        // The timer runs before the game-state check, so a burst still ends when the game is not
        // playing.
        if (smokeParticleEmitter.emit)
		{
			if (timeLeft <= 0)
			{
				smokeParticleEmitter.emit = false;
			}
			else
			{
				timeLeft -= Time.deltaTime;
			}
		}

		if (Master.GameState != eGameState.PLAYING && !Master.Replay) return;


        // After each burst the aircraft must report ATERRA again before another burst can fire.
        if (!armed)
        {
            if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA)
            {
                armed = true;
            }
        }
        else
        {
            if (Master.Replay)
			{
				if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA)
				{
					timeLeft = 0.5f;
					smokeParticleEmitter.emit = true;	
					armed = false;
					// During replay the wheel collider is also switched off after the burst.
					wheelCollider.enabled = false;
				}				
			}
			else
			{
				WheelHit hit;	
				if (wheelCollider.GetGroundHit(out hit))
				{
					// Only these collider names produce smoke; any other surface leaves the
					// component armed.
					switch (hit.collider.name)
					{
						case "runway":
						case "stradahangar":
						case "street":
						case "stradaext":
							timeLeft = 0.5f;
							smokeParticleEmitter.emit = true;
							armed = false;
							break;
					}
				}
			}
		}

    }
}
