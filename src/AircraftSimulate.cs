/*
 * Flies a scripted descent relative to a reference transform, then drops the object into free
 * physics, and records or replays its pose and particle state. During live play, FixedUpdate
 * places the object along two curves over TimeToLand seconds. At the end it makes the Rigidbody
 * dynamic and gives it a forward push. Hard collisions start the particle system and audio on this
 * object and emit the "emitter" particles at contact points. The replay hooks keep the particle
 * state in step with the recorded frames.
 */
using UnityEngine;

public class AircraftSimulate : ReplayObject
{

    ParticleSystem terrianParticle;

    void Awake()
    {
        // Requires a child named "emitter" that has a ParticleSystem; OnCollisionEnter emits from
        // it.
        terrianParticle = transform.Find("emitter").GetComponent<ParticleSystem>();
        Debug.Log("AircraftSimulate Awake !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        // Kept kinematic so physics does not fight the scripted path in FixedUpdate until the
        // hand-off.
        GetComponent<Rigidbody>().isKinematic = true;
    }


    public AnimationCurve Discesa;
    public AnimationCurve Posizione;
    public Transform parentReference;
    public float targetH = 1000;
    public float targetD = 5000;
    public float portanza = 6;
    public float TimeToLand = 90;
    float StartTime;

    protected override void Start()
    {
        StartTime = Time.time;
        base.Start();
    }
    bool crashed;
    void FixedUpdate()
    {
        if (!crashed && !Master.Replay)
        {
            // Progress from 0 to 1. It stays at exactly 1 once TimeToLand seconds have passed,
            // which triggers the release below.
            float n = Mathf.Clamp01((Time.time - StartTime) / TimeToLand);
            float x = Discesa.Evaluate(n);
            float z = Posizione.Evaluate(n);
            // Degrees of extra x rotation from height above targetH, capped at plus or minus 10.
            // At y 1500 with targetH 1000 it is 5.
            float s = Mathf.Clamp((transform.position.y - targetH) / targetH, -1f,1f) * 10f;

            // Ramps from 0 to 10 over the last tenth of the run. At n 0.95 it is 5, which gives an
            // x offset of -15, a y angle of 5 and a z angle of -5.
            float u = Mathf.Clamp01((n - 0.9f)/0.1f) * 10;
            transform.position = parentReference.TransformPoint(new Vector3(-u*3, x * targetH, -z * targetD));
            transform.localEulerAngles = parentReference.eulerAngles + new Vector3(s, u, -u);

            // Fires once. crashed stays true afterward, so the scripted path never resumes.
            if (n == 1)
            {
                crashed = true;
                Debug.Log("GO!!!!!!!!!!!!!!!!!!!!!!!!!!");
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().velocity = transform.forward * 60;
            }

        }
    }
    public override void InitReplay(ObjectFrame Frame)
    {
        ObjectFrameAircraftSimulate current = Frame as ObjectFrameAircraftSimulate;

        GetComponent<Rigidbody>().isKinematic = true;

        // Toggles only when the frame's flag differs from the current state. Turning off also
        // clears the existing particles.
        if (current.fumo != GetComponent<ParticleSystem>().isPlaying)
        {
            if (!current.fumo)
            {
                GetComponent<ParticleSystem>().Clear();
                GetComponent<ParticleSystem>().Stop();
            }
            else
            {
                GetComponent<ParticleSystem>().Play();
            }
        }
        GetComponent<AudioSource>().Stop();

        base.InitReplay(Frame);
    }
    public override void SetReplayFrame(ObjectFrame Frame)
    {
        // The base runs first here, and turning off only stops emission, so existing particles are
        // left to finish.
        base.SetReplayFrame(Frame);
        ObjectFrameAircraftSimulate current = Frame as ObjectFrameAircraftSimulate;

        if (current.fumo != GetComponent<ParticleSystem>().isPlaying)
        {
            if (!current.fumo)
            {
                GetComponent<ParticleSystem>().Stop();
            }
            else
            {
                GetComponent<ParticleSystem>().Play();
            }
        }
    }
    public override ObjectFrame RecordReplayFrame()
    {
        ObjectFrame ObjectFrame = new ObjectFrameAircraftSimulate
        {
            Position = transform.position,
            EulerAngles = transform.eulerAngles,
            fumo = GetComponent<ParticleSystem>().isPlaying
        };
        return ObjectFrame;
    }
    /// <summary>
    /// Forwarding re-runs the effects on every physics step of sustained contact.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        OnCollisionEnter(collision);
    }
    void OnCollisionEnter(Collision collision)
    {
        float val = collision.relativeVelocity.magnitude;

        if (val > 60f && GetComponent<ParticleSystem>() && !GetComponent<ParticleSystem>().isPlaying)
        {
            GetComponent<ParticleSystem>().Play();
            GetComponent<AudioSource>().Play();
        }

        if (QualitySet.GlobalLevel > 1)
        {
			foreach (ContactPoint contactPoint in collision.contacts)
			{
				terrianParticle.transform.position = contactPoint.point;
				// Impact speed is scaled by 0.25 in replay or 1.15 live, capped at 20, then
				// multiplied by 6. A 10 m/s hit gives 69 live and 15 in replay.
				terrianParticle.startSize = Mathf.Clamp(val * (Master.Replay ? 0.25f : 1.15f), 0f, 20f) * 6f;
				terrianParticle.Emit(1);
            }
        }
    }

}

public class ObjectFrameAircraftSimulate : ObjectFrame
{
    public bool fumo;
}
