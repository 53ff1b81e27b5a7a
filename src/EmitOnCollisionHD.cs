/*
 * Collision effects for contacts with layer 15: they damp and spin the rigidbody, hard hits play
 * the explosion, and each contact emits water spray or dust depending on the water flag. Update
 * runs for each instance only on its own frame slot, refreshes that flag and, outside HD terrain,
 * sinks and bobs the child mesh over sea.
 */
using UnityEngine;

public class EmitOnCollisionHD : MonoBehaviour {
	public EllipsoidParticleEmitter dust;
	public EllipsoidParticleEmitter waterh;
	public EllipsoidParticleEmitter waterv;
    Transform meshRender;
	Vector3 originalPosition;
	
    Rigidbody rbody;
    ParticleSystem psystem;
    AudioSource EsplosionAudioSource;
	float maxParticle;
	
	public bool water;
	void Awake() {
		psystem = GetComponent<ParticleSystem>();
	    rbody = GetComponent<Rigidbody>();
		EsplosionAudioSource = Level.ActiveLevel.ActiveAircraft.goAudioExplosion.GetComponent<AudioSource>();
		meshRender = GetComponentInChildren<MeshRenderer>().transform;
		originalPosition = meshRender.localPosition;
		
		// Each instance takes the next slot, so with three instances slot 1 works on frames 1, 4,
		// 7 and so on.
		raycastPoolIndex = raycastPoolCount;
		raycastPoolCount++;
		maxParticle = QualitySet.particleLevel * 50;
    }
	
	void OnEnable() { 
    	meshRender.localPosition = originalPosition;
		meshRender.rotation = transform.rotation;
	}
	void OnCollisionStay (Collision collision) {
		OnCollisionEnter(collision);
	}
	int raycastPoolIndex;
	static int raycastPoolCount = 0;
	void Update(){
		// An instance works only on the frames matching its slot.
		if ((Time.renderedFrameCount % raycastPoolCount) != raycastPoolIndex)
			return;
		water = RW_WorldManager.isOverSea(transform.position);
		if (RW_WorldManager.instance.TerrainMode != RW_TerrainMode.HD) {
			// Over sea the target lies 3 to 5 units below the original position and swings with
			// cos(time); on land it is the original position. The world offset is turned into
			// local space before it is added.
			Vector3 outPoint = transform.InverseTransformVector(Vector3.down*(water?(4 + Mathf.Cos(Time.time)*1):0)) + originalPosition;
			meshRender.localPosition = Vector3.Lerp(meshRender.localPosition, outPoint,Time.deltaTime * 2);
			meshRender.rotation = transform.rotation;
		}
	}
    void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.layer != 15) return;
		Vector3 relVO = collision.relativeVelocity; float force = relVO.magnitude;
		
		if (rbody) {
			rbody.velocity *= 0.995f;
			if (QualitySet.GlobalLevel > 2)
				rbody.AddTorque(new Vector3(Random.Range(-1,1f), Random.Range(-1,1f), Random.Range(-1,1f)) * force * 0.005f, ForceMode.VelocityChange);
		}
		if (force > 60 && psystem) {
		    psystem.Play();
			if (!EsplosionAudioSource.isPlaying)
				EsplosionAudioSource.Play();
		}
		// count current particle number
		int particles = Mathf.Max(Mathf.Max(waterv.particles.Length,waterh.particles.Length), dust.particles.Length);
		if ((QualitySet.particleLevel > 0) && (force > 2) && (particles < maxParticle) ) {
			// At most particleLevel contacts emit, one particle each.
			for (int i = 0; i < Mathf.Min(collision.contacts.Length, QualitySet.particleLevel); i++) {
				ContactPoint contact = collision.contacts[i];
				if (water){
					Transform tr = waterv.transform;
					Vector3 altitudePoint;
					waterh.transform.position = altitudePoint = contact.point + Vector3.up;
					tr.position = altitudePoint;
					if (force > 25) {
						// Hits above force 25 use vertical spray sized 1 + (force − 15) × 0.05,
						// clamped to 1–4, so force 45 gives 2.5. Softer hits use horizontal spray
						// sized 3 + 0.3 × force, clamped to 3–4.
						waterv.maxSize = Mathf.Clamp(1 + (force - 15) * 0.05f,1,4);
						waterv.Emit(1);
					}
					else {
						waterh.maxSize = Mathf.Clamp(3 + (force) * 0.3f,3,4);
						waterh.Emit(1);
					}
				}else{
					dust.transform.position = contact.point;
					dust.maxSize = Mathf.Clamp(force * (Master.Replay?0.25f:1.15f), 5,20) * QualitySet.particleLevel;
					dust.Emit(1);
				}
				particles ++;
			}
		}
    }
}	
