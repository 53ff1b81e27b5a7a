/*
 * Drives the visible moving parts of one aircraft model and maps flap input to flight values.
 * SetFlaps turns a flap value into a target position index plus stall speed and coefficients, and
 * FixedUpdate later turns that index into a flap animation with start, loop and end sounds. The
 * override hooks for airbrake, tail, landing gear and reversers write local rotations or positions
 * on model objects. Several of them keep the last applied value so that unchanged input skips work
 * or so that motion eases toward a target.
 */
using UnityEngine;

public class Aircraft_RBJ30 : Aircraft
{

    public GameObject goRudderV2;
    public GameObject goRudderV2b;


    /// <summary>
    /// The sentinel 99999 means no airbrake angle has been applied yet, so the first SetAirbrake
    /// call snaps straight to its target instead of easing.
    /// </summary>
    private float lastAirBrakeAngle = 99999f;

    /// <summary>
    /// Starts far outside any expected AsseV so the first SetTail call writes the elevator
    /// rotations.
    /// </summary>
    private float lastAssetV = -999999f;

    /// <summary>
    /// Indexed by targetFlapsPositionIndex 0 to 4 in SetFlaps, so it needs at least five entries.
    /// </summary>
    public float[] CoefficienteAerodinamicitaPerFlaps = new float[] {
        12.5f, 13f, 13.5f, 14f, 14.5f
    };


    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // An index of -1 means the flaps have never been shown; the static clip for the target is
        // played from its start, for example target 2 gives "flaps2".
        if(currenFlapsPositionIndex == -1){
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;

            lastFlapsAnimationName = "flaps"+currenFlapsPositionIndex;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
            goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 3f;
            goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);

        }

        if(targetFlapsPositionIndex != currenFlapsPositionIndex){

            // A new transition starts only after the previous clip stops, so a change made
            // mid-animation waits; the current index moves only when a transition actually starts.
            if(lastFlapsAnimationName == null || !goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)){
                //Fa inizio il play della sequenza audio
                goAudioFlap_Start.GetComponent<AudioSource>().Play();
                goAudioFlap_Loop.GetComponent<AudioSource>().Play();

            

                // Raising plays the clip named low-to-high forward, for example 1 to 3 plays
                // "flaps13". Lowering plays that same low-to-high clip backwards from its end, so
                // 3 to 1 also uses "flaps13".
                if(targetFlapsPositionIndex > currenFlapsPositionIndex){
                    lastFlapsAnimationName = "flaps"+currenFlapsPositionIndex+targetFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = 1f;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);
                }else if(targetFlapsPositionIndex < currenFlapsPositionIndex){

                    lastFlapsAnimationName = "flaps"+targetFlapsPositionIndex+currenFlapsPositionIndex;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.GetComponent<Animation>()[lastFlapsAnimationName].speed = -1f;
                    goModel.GetComponent<Animation>().Blend(lastFlapsAnimationName);

                }

                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }


        // When the flap clip finishes, the loop sound is swapped for the end sound.
        if(goAudioFlap_Loop.GetComponent<AudioSource>().isPlaying){
            if(!goModel.GetComponent<Animation>().IsPlaying(lastFlapsAnimationName)){
                goAudioFlap_Loop.GetComponent<AudioSource>().Stop();
                goAudioFlap_End.GetComponent<AudioSource>().Play();
            }
        
        }
    }
        

    protected override void SetAirbrake(){
        // AirBrake is scaled to a negative pitch, for example 0.5 gives -30 degrees.
        float AirbrakeAngle = -AirBrake*60f;
        if(AirbrakeAngle != lastAirBrakeAngle){

            // Each call closes a fraction of the gap scaled by frame time, so the spoilers ease
            // toward the target over several calls.
            float lAirBrakeAngle = Mathf.LerpAngle(lastAirBrakeAngle,AirbrakeAngle, Time.deltaTime*2);

            if(lastAirBrakeAngle == 99999f)
                lAirBrakeAngle = AirbrakeAngle;


            // Snapping within 0.01 degrees lets the equality check above stop further updates once
            // the target is reached.
            if(Mathf.Abs(lAirBrakeAngle - AirbrakeAngle)<0.01f)
                lAirBrakeAngle = AirbrakeAngle;


            // Only the x rotation is replaced; y and z are kept.
            foreach(GameObject go in goSpoilersx)
                go.transform.localEulerAngles = new Vector3(lAirBrakeAngle, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);

            lastAirBrakeAngle = lAirBrakeAngle;
        }

    }


    protected override void SetTail()
    {

        // AsseH 0.5 gives -15 for the left and 15 for the right; each is negated again when
        // written, so the two ailerons deflect in opposite directions.
        aileronLeftAngle = -AsseH * 30.0f;
        aileronRightAngle = AsseH * 30.0f;

        //Alettone sinistro
        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        //Alettone destro
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
        //Deriva
        float trueRuddeAngle = -RudderValue*15f;
        // Ailerons and rudder are written on every call; only the elevators below are skipped when
        // AsseV is unchanged.
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, trueRuddeAngle, goRudder.transform.localEulerAngles.z);


        //Se non sono necessari cambiamenti sul timone operativo interrompo il codice qua
        if(AsseV == lastAssetV)
            return;

        //Muovo i timoni di profondita in relazione all'asse V
        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
        // All four elevator objects get the same pitch, for example AsseV -1 gives -20 degrees.
        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
        goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
        goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20.0f, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);

        lastAssetV = AsseV;

    }

    public override void HideLandingGears(){
        LandingGearVisible = false;

        // Hiding disables all four wheel objects and every landing mesh.
        this.wheelFrontScript.SetActive(false);
        this.wheelLeftScript.SetActive(false);
        this.wheelRightScript.SetActive(false);
        this.wheelBackScript.SetActive(false);

        foreach(GameObject go in goLandingMeshesOn){
            go.SetActive(false);
        }

    }

    public override void ShowLandingGears(){
        LandingGearVisible = true;

        // Each of the front, left and right wheels stays active unless the gear is damaged and
        // that wheel is the one involved; the back wheel is always enabled.
        this.wheelFrontScript.SetActive(!damageManager.gear.isCurrentyDamaged || !(damageManager.gearInvolved == DamagesManager.GearInvolved.Front)); 
        this.wheelLeftScript.SetActive(!damageManager.gear.isCurrentyDamaged || !(damageManager.gearInvolved == DamagesManager.GearInvolved.Left));
        this.wheelRightScript.SetActive(!damageManager.gear.isCurrentyDamaged || !(damageManager.gearInvolved == DamagesManager.GearInvolved.Right));
        this.wheelBackScript.SetActive(true);


        // With damage, the back wheel is shifted 0.245 sideways toward the damaged side, or the
        // front wheel is moved up 1.245 and forward 1.145.
        if(damageManager.gear.isCurrentyDamaged){

            if(damageManager.gearInvolved == DamagesManager.GearInvolved.Right){
                wheelBack.transform.localPosition = wheelBackPosition + (Vector3.right*0.245f);
            }

            if(damageManager.gearInvolved == DamagesManager.GearInvolved.Left){
                wheelBack.transform.localPosition = wheelBackPosition - (Vector3.right*0.245f);
            }

            if(damageManager.gearInvolved == DamagesManager.GearInvolved.Front){
                wheelFront.transform.localPosition = wheelFrontPosition + (Vector3.up*1.245f) + (Vector3.forward*1.145f);
            }

        }else{
            // Without damage both wheels return to their stored positions.
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }

        foreach(GameObject go in goLandingMeshesOn){
            go.SetActive(true);
        }

    }


    protected override void RenderInversor(){
        // InversorsNegative, InversorsPositive and inversorLerpingState are indexed like the
        // engines array.
        for(int i=0; i<goEngineManager.engines.Length; i++){

            // An engine that is not Started eases its reverser back to 0 whatever inversori says.
            float targetInversorState = inversori;

            if(this.goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started)
                targetInversorState = 0f;

            if(targetInversorState != inversorLerpingState[i]){

                inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], targetInversorState, Time.deltaTime);

                if(Mathf.Abs(targetInversorState - inversorLerpingState[i]) < 0.01)
                    inversorLerpingState[i] = targetInversorState;


                // The two parts rotate in opposite x directions, for example a state of 0.5 gives
                // minus and plus 12 degrees.
                this.InversorsNegative[i].localEulerAngles = -Vector3.right * 24f*inversorLerpingState[i];
                this.InversorsPositive[i].localEulerAngles = Vector3.right * 24f*inversorLerpingState[i];
            }
        }
    }


    /// <summary>
    /// Ranges map to indexes: below 5 is 0, 5 up to 12.5 is 1, 12.5 up to 20 is 2, 20 up to 32.5 is
    /// 3, and 32.5 and above is 4. For example 15 gives index 2, stall speed 54 and, with the
    /// default array, coefficient 13.5. A NaN value fails every comparison, so it only updates
    /// Flaps.
    /// </summary>
    public override void SetFlaps(float Value)
    {
        Flaps = Value;
        if(Value < 5f){

            targetFlapsPositionIndex = 0;
            // Stall speed drops by 2 for each step, from 58 down to 50.
            this.StallSpeed = 58f;
            this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            // The flap lift coefficient stays 0 for indexes 0 and 1, then rises through 0.1 and
            // 0.15 to 0.2.
            this.CoefficientePortanzaFlap = 0f;
        }else if (Value >= 5f && Value < 12.5f){


            targetFlapsPositionIndex = 1;
            this.StallSpeed = 56f;
            this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            this.CoefficientePortanzaFlap = 0f;

        }else if (Value >= 12.5f && Value <20f){
            targetFlapsPositionIndex = 2;
            this.StallSpeed = 54f;
            this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            this.CoefficientePortanzaFlap = 0.1f;
        }else if (Value >= 20f && Value <32.5f){
            targetFlapsPositionIndex = 3;
            this.StallSpeed = 52f;
            this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            this.CoefficientePortanzaFlap = 0.15f;
        }else if (Value >= 32.5f){
        	targetFlapsPositionIndex = 4;
            this.StallSpeed = 50f;
            this.CoefficienteAerodinamica = this.CoefficienteAerodinamicitaPerFlaps[targetFlapsPositionIndex];
            this.CoefficientePortanzaFlap = 0.2f;
        }
    }

}
