using UnityEngine;

/// <summary>
/// Per-wheel ground behaviour on top of a WheelCollider: terrain bumps, skid and deflate smoke,
/// terrain sound fade, breakage, and replay record/playback.
/// </summary>
public class Wheel : ReplayObject 
{
	public Transform WheelMesh;
	public Transform WheelRMesh;
	public Transform WheelR2Mesh;
	public float WheelRadius;
	public WheelCollider wheelCollider;
	private float wheelMeshOffsetY;
	private float currentPositionY;

    public bool Atterraggio = true;

    public float healt = 100f;

    /// <summary>
    /// Quando attiva permette alla ruota di cambiare raggio a seconda dello Shader del terreno su cui si trova
    /// E' un effetto simile all'effeto Skid della pista. Alcune piste usano Altri metodi per fare Skid
    /// </summary>
    public bool CambioRadiusAsperita = true;

	private float brokenFactor;

	public float terrianBrake;
	private ParticleSystem smokeParticle;
	private ParticleSystem terrianParticle;
    public int touchCount;

	public bool broken;
	private float effettoSalto;

    public bool enableGearMovimentEffect;
    public bool simulateFuseSkid;

    // variables for simulating ground effects
    public float originalSuspensionDistance;
    float originalVerticalPosition = 0;
    public float disableOffset = 4;
    public Vector3 BrokeCollider_Center = new Vector3(0, -2, 0);
    public Vector3 BrokeCollider_Size = new Vector3(2, 2, 2);

    //recording and playback variables
    AudioSource terrianParticleAudio = null;
    float lastSkidVelocity = 0;
    float lastDeflateVelocity = 0;
    float onTerrainStartTime = 0;
    float onTerrainBaseVolume = 0;
    float lastTerrainVelocity = 0;

	void Awake()
	{
        //save transform original values
        originalVerticalPosition = transform.localPosition.y;

        wheelCollider = transform.GetComponent<WheelCollider>();
        originalSuspensionDistance = this.wheelCollider.suspensionDistance;
        // Vertical offset between the visual wheel and the collider at full suspension extension,
        // so the mesh can later be placed at the contact height plus this offset.
        wheelMeshOffsetY = WheelMesh.position.y + this.wheelCollider.suspensionDistance - transform.position.y - WheelMesh.parent.localPosition.y;
        // Starts the mesh at full droop: collider radius plus suspension travel below the wheel
        // origin.
        currentPositionY = -(wheelCollider.radius + wheelCollider.suspensionDistance);
		smokeParticle = transform.Find("SmokeEffect").GetComponent<ParticleSystem>();
		terrianParticle = transform.Find("TerrianEffect").GetComponent<ParticleSystem>();
        terrianParticleAudio = terrianParticle.gameObject.GetComponent<AudioSource>();
        terrianParticleAudio.volume = 0;

		// Bump amplitude scales with wheel size; a 0.65 radius gives 0.001.
		effettoSalto = WheelRadius / 0.65f * 0.001f;

	}

    GameObject BrokenWheel;
    /// <summary>
    /// Applico i movimenti che simulano il terreno
    /// </summary>
	void Update () 
	{

        // don't execute code if game not active unless wheel is broken
        if (Master.GameState != eGameState.PLAYING && Master.GameState != eGameState.INTRO && !broken)
        {
            // A broken wheel keeps updating outside play so its state keeps evolving.
            return;
        }

		float wheelRadiusFactor = 1f;

        // controlli di base di movimento
        if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA)
        {
            // While the aircraft is in the ATERRA state the bump effect is switched off by zeroing
            // the radius factor below.
            touchCount = 0;

            // normal wheel
            currentPositionY = -(WheelRadius + wheelCollider.suspensionDistance);
			wheelRadiusFactor = 0f;

        }
        else if (Level.ActiveLevel.ActiveAircraft.Velocita < 5.0f && InputManager.ActiveInputManager.Inversori == 0f && InputManager.ActiveInputManager.Potenza > 0.2f)
        {
            // Taxi push only below 5 speed units, with no reverse and more than 20% power.
            wheelCollider.motorTorque = 10000 * Level.ActiveLevel.ActiveAircraft.powerResult.powerFactor;
        }
        else 
        {
        	wheelCollider.motorTorque = 0;
        }
        
        if (enableGearMovimentEffect && InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN)
        {
            WheelMesh.transform.localPosition = new Vector3(WheelMesh.transform.localPosition.x,
                        transform.localPosition.y + currentPositionY + wheelMeshOffsetY, WheelMesh.localPosition.z);               
        }


        // se c'è una rottura simulo l'esplosione della ruota
		if (brokenFactor > 0)
		{
			// Drains about half the pending damage per second into health, so damage lands
			// gradually; the pending amount decays towards zero but never reaches it exactly.
			float broke = Mathf.Lerp(0, brokenFactor, Time.deltaTime * 0.5f);		
			healt -= broke;
			brokenFactor -= broke;
		}
        

        // la terrianParticle rappresenta quando la ruota si trova a toccare un terreno "strano", sassolini, ghiaia, erba alta. o quando è danneggiata
        // if the wheel is simulating an effect, lerp the volume of that effect down to zero.
        // once the volume is zero, stop the effect from simulating 
        if (terrianParticleAudio.isPlaying)
        {
            // Ratio falls from 1 to 0 over two seconds after the last terrain or deflate event,
            // then goes negative, which drives the volume under 0.01 and stops the sound.
            float ratio = 1f - (Time.time - onTerrainStartTime) / 2f;
            terrianParticleAudio.volume = Mathf.Lerp(terrianParticleAudio.volume, ratio * onTerrainBaseVolume, Time.time);
            if (terrianParticleAudio.volume < 0.01f) {
                terrianParticleAudio.Stop();
            }
        }
              

        // riduco la dimensione di base della curvatura della ruota se questa ha subito danni
        float radius = WheelRadius;
        // A deflated tyre halves the radius the collider works from.
        if (Level.ActiveLevel.ActiveAircraft.damageManager.wheelDeflated.isCurrentyDamaged)
            radius *= 0.5f;


        // aggiorno il "freno" provocato dal contatto con il terreno.
        terrianBrake = Mathf.Lerp(terrianBrake, 0, Time.deltaTime * 10f);

		if (Level.ActiveLevel.ActiveAircraft.Velocita < 10f)
			terrianBrake = 0f;

        // Example: at 40 speed units the factor is 2, which doubles both the bump frequency and
        // amplitude on rough ground.
        float velocityWheelFactor = Level.ActiveLevel.ActiveAircraft.Velocita / 20f;

        if (this.CambioRadiusAsperita)
        {
            if (terrianBrake > 0)
            {
                // Rough ground gives a stronger, speed-scaled oscillation of the collider radius,
                // three times the base amplitude.
                wheelCollider.radius = radius + wheelRadiusFactor * Mathf.Cos(terrianBrake * Time.time * 20 * velocityWheelFactor) * velocityWheelFactor * effettoSalto * 3;
            }
            else
            {
                // Base runway bump: frequency grows up to 70 speed units and amplitude up to 40,
                // both clamped at full.
                wheelCollider.radius = radius + wheelRadiusFactor * Mathf.Cos(Time.time * 20 * Mathf.Clamp01(Level.ActiveLevel.ActiveAircraft.Velocita / 70f)) * Mathf.Clamp01(Level.ActiveLevel.ActiveAircraft.Velocita / 40f) * effettoSalto;
            }
        }

        WheelHit hit;
        if (wheelCollider.GetGroundHit(out hit))
        {
            if (Atterraggio) {
                Level.ActiveLevel.ActiveAircraft.Atterraggio(hit.collider, this, hit);
            }

            // Contact height in wheel space, later used to place the visual mesh.
            currentPositionY = transform.InverseTransformPoint(hit.point).y;

            if(WheelRMesh != null) 
                WheelRMesh.Rotate(-Level.ActiveLevel.ActiveAircraft.Velocita / (WheelRadius * 2f * Mathf.PI) * 360 * Time.deltaTime, 0f, 0f);
            if(WheelR2Mesh != null) 
                WheelR2Mesh.Rotate(-Level.ActiveLevel.ActiveAircraft.Velocita / (WheelRadius * 2f * Mathf.PI) * 360 * Time.deltaTime, 0f, 0f);
		}
    // se non ho contatto con terra significa che sono in aria
    else if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.DOWN)
        {            
            // With no ground contact and gear down, the mesh eases back to full droop at a rate of
            // 5 per second.
            currentPositionY = Mathf.Lerp(currentPositionY, -(wheelCollider.radius + wheelCollider.suspensionDistance), Time.deltaTime * 5f);
        }	
	}

    /// <summary>
    /// Mi viene segnalato un tasso di danno, lo aggiungo ai miei parametri da gestire nell'update.
    /// </summary>
    /// <param name="broke"></param>
	public void addBrokenFactor(float broke)
	{
		brokenFactor += broke;
		// A single hit larger than twice the remaining health sets health below zero straight
		// away.
		if (broke > healt * 2) healt = -1f;
	}

    /// <summary>
    /// simula lo skid della ruota se questa tocca il terreno mentre l'aereo si sta muovendo velocemente
    /// </summary>
    /// <param name="velocity"></param>
	public void Skid(float velocity)
	{
		// The skid sound is not restarted while it is still playing, so repeated skids do not
		// retrigger it.
		if (!GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Play();
		}
		SkidParticle(velocity);
	}

    /// <summary>
    /// simuala glgenendo eprticelle che simulano lo skid
    /// </summary>
    /// <param name="velocity"></param>
   	public void SkidParticle(float velocity)
	{
		// simulo un effetto fumo mettendo dinamicamente il valore di START SIZE del particleSystem secondo la velocità
		smokeParticle.startSize = velocity;
		smokeParticle.Play();
        // Held until the next recorded frame, which reads it and then clears it.
        lastSkidVelocity = velocity;
	}

    /// <summary>
    /// simula un effetto sgonfiamento su una delle ruote simulando delle particelle
    /// </summary>
    /// <param name="velocity"></param>
	public void Deflate(float velocity){

        // Wheels flagged for fuse skid produce no deflate smoke or sound.
        if (simulateFuseSkid)
        {
            return;
        }

		smokeParticle.startSize = velocity;
        smokeParticle.Play();
        lastDeflateVelocity = velocity;
        onTerrainStartTime = Time.time;
        // Sound loudness saturates at 15 speed units: 7.5 gives half volume.
        onTerrainBaseVolume = Mathf.Clamp01(velocity / 15f);

        if(!terrianParticleAudio.isPlaying) {
            terrianParticleAudio.Play();
        }
	}


	public void OnTerrain(float velocity)
	{
        lastTerrainVelocity = velocity;
		terrianParticle.startSize = velocity / 3f;
		terrianParticle.Play();

        // Restarting the timer restarts the two-second fade used in Update.
        onTerrainStartTime = Time.time;
        onTerrainBaseVolume = Mathf.Clamp01(velocity / 15f);

        if (!terrianParticleAudio.isPlaying) {
            terrianParticleAudio.Play();
        }
	}



    public override ObjectFrame RecordReplayFrame()
    {
        WheelObjectFrame oFrame = new WheelObjectFrame();

        // Position is local but rotation is world-space Euler angles, and both rotating meshes
        // share the angles of the first.
        oFrame.Position = WheelMesh.transform.localPosition;
        if (WheelRMesh != null)
        {
            oFrame.EulerAngles = WheelRMesh.eulerAngles;
        }
        oFrame.aircraftVelocity = Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().velocity;
        // Breakage is recorded by the presence of the spawned debris, not by the broken flag.
        oFrame.broken = BrokenWheel != null;
        oFrame.skidVelocity = lastSkidVelocity;
        oFrame.deflateVelocity = lastDeflateVelocity;
        // Skid and deflate are cleared after each recorded frame, so each replays only in the
        // frame that recorded it.
        lastSkidVelocity = 0;
        lastDeflateVelocity = 0;
        //  sounds required for particle FX should share state but not duration.
        oFrame.terrainVolume = terrianParticleAudio.volume;
        oFrame.lastTerrainVelocity = lastTerrainVelocity;

        return oFrame;
    }

    public override void SetReplayFrame(ObjectFrame oFrame)
    {
        WheelObjectFrame wheelFrame = (WheelObjectFrame)oFrame;


        // make sure the wheel renderers are visible again during playback.
        if (WheelMesh
            && WheelMesh.GetComponent<Renderer>()
            && !WheelMesh.GetComponent<Renderer>().enabled) {
            WheelMesh.GetComponent<Renderer>().enabled = true;
        }

        if (WheelRMesh
            && WheelRMesh.GetComponent<Renderer>()
              && !WheelRMesh.GetComponent<Renderer>().enabled)
        {
            WheelRMesh.GetComponent<Renderer>().enabled = true;
        }
        if (WheelR2Mesh 
            && WheelR2Mesh.GetComponent<Renderer>()
            && !WheelR2Mesh.GetComponent<Renderer>().enabled)
        {
            WheelR2Mesh.GetComponent<Renderer>().enabled = true;
        }

        // Any hidden wheel renderers are shown again in playback.
        if (WheelMesh.GetComponent<Renderer>()
            && !WheelMesh.GetComponent<Renderer>().enabled) {
            WheelMesh.GetComponent<Renderer>().enabled = true;

            if (WheelRMesh != null) {
                WheelRMesh.GetComponent<Renderer>().enabled = true;
            }
            if (WheelR2Mesh != null) {
                WheelR2Mesh.GetComponent<Renderer>().enabled = true;
            }
        }
        

        // if skid velocity or deflate velocity is > 0, there is skid or deflate in this frame

        if (wheelFrame.skidVelocity > 0) {
            Skid(wheelFrame.skidVelocity);
        }
        if (wheelFrame.deflateVelocity > 0) {
            Deflate(wheelFrame.deflateVelocity);
        }
        WheelMesh.transform.localPosition = wheelFrame.Position;
        if (WheelRMesh != null) {
            WheelRMesh.eulerAngles = wheelFrame.EulerAngles;
        }
        if (WheelR2Mesh != null) {
            WheelR2Mesh.eulerAngles = wheelFrame.EulerAngles;
        }
        

        // A zero recorded volume stops terrain particles and sound; otherwise particles restart if
        // needed and the volume follows the recording.
        if (wheelFrame.terrainVolume == 0) {
            if (terrianParticle.isPlaying) {
                terrianParticle.Stop();
            }
            if(terrianParticleAudio.isPlaying) {
                terrianParticleAudio.Stop();
            }
        } else {
            // check for a bug when the wheel is diabled, the show will go away.
            if(!terrianParticle.isPlaying && !simulateFuseSkid) {
                if (!terrianParticle.gameObject.activeSelf) {
                    terrianParticle.gameObject.SetActive(true);
                }
                terrianParticle.startSize = wheelFrame.lastTerrainVelocity / 3f;
                terrianParticle.Play();
            }
            terrianParticleAudio.volume = wheelFrame.terrainVolume; 
        }




        if (wheelFrame.broken)
        {
            // Debris is spawned only once per broken span and removed when playback reaches a
            // frame where the wheel is intact.
            if (BrokenWheel == null) {
                BuildBrokenWheel(wheelFrame.aircraftVelocity);
            }
            if (WheelMesh.gameObject.activeSelf) {
                WheelMesh.gameObject.SetActive(false);
                terrianParticle.gameObject.SetActive(false);

                GetComponent<Collider>().enabled = false;
            }
        }
        else
        {
            if (BrokenWheel != null) {
                Destroy(BrokenWheel);
                BrokenWheel = null;
            }
            if (!WheelMesh.gameObject.activeSelf) {
                WheelMesh.gameObject.SetActive(true);
                terrianParticle.gameObject.SetActive(true);

                GetComponent<Collider>().enabled = true;
            }
        }
    }

    public override void InitReplay(ObjectFrame Frame)
    {
        terrianParticle.Clear();
		smokeParticle.Clear();
        // Particles are cleared first so that no effects from before the jump stay on screen.
        SetReplayFrame(Frame);
    }



    /// <summary>
    /// simula, in base ai danni ricevuti in precedenza, la rottura della ruota.
    /// </summary>
    public void Broke(){
        Debug.Log("Broke " + this.gameObject.name,this);

        // Update keeps running for broken wheels because of the check at its start.
        broken = true; // this is just to avoid repeated calls to this same method.

        BuildBrokenWheel(Level.ActiveLevel.ActiveAircraft.GetComponent<Rigidbody>().velocity);

        if (WheelMesh
            && WheelMesh.GetComponent<Renderer>()) {    
            WheelMesh.GetComponent<Renderer>().enabled = false;
        }
        if (WheelRMesh
            && WheelRMesh.GetComponent<Renderer>())
        {
            WheelRMesh.GetComponent<Renderer>().enabled = false;
        }
        if (WheelR2Mesh
            && WheelR2Mesh.GetComponent<Renderer>())
        {
            WheelR2Mesh.GetComponent<Renderer>().enabled = false;
        }

        SetActive(false);

        Debug.Log("Disable this " + this.gameObject.name, this);
    }

    /// <summary>
    /// costruisco dinamicamente una ruota rotta per simulare lo scoppio della ruota.
    /// </summary>
    /// <param name="velocity"></param>
	void BuildBrokenWheel(Vector3 velocity)
	{
		// The debris is a detached copy of the wheel mesh with its own box collider and a
		// rigidbody that inherits the aircraft velocity.
		BrokenWheel = (GameObject)Instantiate(WheelMesh.gameObject, WheelMesh.gameObject.transform.position, WheelMesh.gameObject.transform.rotation);
		BrokenWheel.SetActive(true);
		BrokenWheel.transform.parent = null;
		BoxCollider brokenCollider = BrokenWheel.gameObject.AddComponent<BoxCollider>();
		brokenCollider.size = BrokeCollider_Size;
		brokenCollider.center = BrokeCollider_Center;
		BrokenWheel.gameObject.AddComponent<Rigidbody>();
		BrokenWheel.gameObject.GetComponent<Rigidbody>().velocity = velocity; 
		BrokenWheel.gameObject.name = "airplanepiece";
	}

    /// <summary>
    /// Disabling zeroes the collider and lifts the wheel by disableOffset so it no longer touches
    /// the ground; enabling restores the values saved in Awake.
    /// </summary>
    public void SetActive(bool active) {
        if (!active) {
            this.wheelCollider.radius = this.wheelCollider.suspensionDistance = 0;
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                    this.originalVerticalPosition + this.disableOffset,
                                                    transform.localPosition.z);
            this.enabled = false;
        } else {
            wheelCollider.radius = this.WheelRadius;
            transform.localPosition = new Vector3(transform.localPosition.x,
                                                    this.originalVerticalPosition,
                                                    transform.localPosition.z);
            this.wheelCollider.suspensionDistance = originalSuspensionDistance;
            this.enabled = true;
        }
    }


    public float steerAngle {
        get {
            return wheelCollider.steerAngle;
        }
        set {
            // Broken wheels ignore steering.
            if (!broken) {
                wheelCollider.steerAngle = value;
            }
        }
    }

}
