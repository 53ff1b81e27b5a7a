/*
 * Adds collision feedback to a body. Each contact call damps velocity and may add random spin, and
 * hard hits play the particle system and the aircraft's explosion sound. One terrain particle is
 * emitted per contact point, and OnCollisionStay forwards to OnCollisionEnter, so this runs on
 * every step of a lasting contact.
 */
using UnityEngine;

public class EmitOnCollision : MonoBehaviour {
	
	public static Color terrainEmissionColor = new Color(51f,51f,51f,255f);
	public static Color waterEmissionColor = new Color(156f,188f,221f,255f);
	public static Color emissionColor = new Color(51f,51f,51f,0f);
    ParticleSystem terrianParticle;
    Rigidbody rbody;
    ParticleSystem psystem;
    AudioSource EsplosionAudioSource;
	
	void Awake() {
		terrianParticle = transform.Find("emitter").GetComponent<ParticleSystem>();
		psystem = GetComponent<ParticleSystem>();
	    rbody = GetComponent<Rigidbody>();
		// Level.ActiveLevel and its aircraft must already exist when this object wakes.
		EsplosionAudioSource = Level.ActiveLevel.ActiveAircraft.goAudioExplosion.GetComponent<AudioSource>();
    }
	
	void OnEnable() { 
		terrianParticle.startColor = emissionColor;
	}
	
	void OnCollisionStay (Collision collision) {
		OnCollisionEnter(collision);
	}
	
    void OnCollisionEnter(Collision collision) {
		float force = collision.relativeVelocity.magnitude;
		
		if (rbody) {
			// Since this runs on each physics step of a contact, a sliding body loses 0.5% of its
			// speed per step.
			rbody.velocity *= 0.995f;
			if (QualitySet.GlobalLevel > 2)
				rbody.AddTorque(new Vector3(Random.Range(-1,1f), Random.Range(-1,1f), Random.Range(-1,1f)) * rbody.velocity.magnitude * 0.005f, ForceMode.VelocityChange);
		}
		
		if (force > 60 && psystem) {
		    psystem.Play();
			if (!EsplosionAudioSource.isPlaying)
				EsplosionAudioSource.Play();
		}
		
		if (QualitySet.particleLevel > 0 ) {
			
			foreach (ContactPoint contact in collision.contacts) {
				terrianParticle.transform.position = contact.point;
				// Size is clamp(force × 1.15, 0, 20) × particleLevel, with 0.25 in place of 1.15
				// in replay; force 10 at level 2 gives 11.5 × 2 = 23.
				terrianParticle.startSize = (float) Mathf.Clamp(force * (Master.Replay?0.25f:1.15f), 0,20) * QualitySet.particleLevel;	
				terrianParticle.Emit(1);
			}
		}
    }
	
}	
