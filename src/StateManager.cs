/*
 * Samples the active aircraft every physics step while the game is playing and unpaused, and
 * caches its position, angles, speed, altitude, fuel and sea flag in public fields that other code
 * reads through the static ActiveStateManager set in Awake. SetAircraft also accumulates distance
 * travelled, a smoothed vertical speed, the rate of change of speed and structure tension values
 * in the range 0 to 1. The class also chooses which navigation target, mission or custom, goes to
 * RW_NavigationManager, and offers coordinate helpers built on RW_WorldManager.
 */
using UnityEngine;


public class StateManager : MonoBehaviour {
	/// <summary>
	/// Divisors for unit conversion: meters / 1852 gives nautical miles, meters / 0.3048 gives
	/// feet, and m/s / 0.514444 gives knots.
	/// </summary>
	public const float meterToNauticMileDivision=1852;
	public const float meterToFeetDivision=0.3048f;
	public const float meterToKnotDivision=0.514444f;
    [HideInInspector]
    public static StateManager ActiveStateManager;
    [HideInInspector]
    public RW_NavigationTarget MissionTarget;
    [HideInInspector]
    public RW_NavigationTarget CustomTarget;
    [HideInInspector]
    
    public Vector3 AircraftPosition = Vector3.zero;
	[HideInInspector]
	public Vector3 AircraftEulerAngles = Vector3.zero;
    [HideInInspector]
	public float Speed;
    [HideInInspector]
	public float Altitude;
    
    
    [HideInInspector]
    public bool IsOverSea = false;
    [HideInInspector]
    public bool Vertical = false;
    
    [HideInInspector]
	public float FuelLeft=1;
    [HideInInspector]
    public bool missionTargetSelected = true;

	public bool lastAircraftPositionReadAlmostOneTime;

	[HideInInspector]
	public float distanceFlied=0;

	void Awake ()
	{
		// Only the most recently awoken instance stays reachable through ActiveStateManager.
		ActiveStateManager=this;	
	}

	void Start () {
		if(!Network.isClient)
			enabled=true;	
    }
    [HideInInspector]
    public Vector3 lastAircraftPosition=Vector3.zero;
    /// <summary>
    /// -999 marks that there is no earlier sample, so the first SetAircraft call reports zero
    /// vertical speed and zero DeltaSpeed instead of a rate computed from nothing.
    /// </summary>
    private float lastSpeed=-999;
	private float lastYPosition=-999;
	[HideInInspector]
	public float DeltaSpeed=0;
	[HideInInspector]
	public float VerticalSpeed=0;
	
    [HideInInspector]
	public float StructureTension=0;
    [HideInInspector]
    public float GroundStructureTension=0;

    void FixedUpdate () {
		if( Level.ActiveLevel!=null && Master.GameState==eGameState.PLAYING && !Master.Paused)
		{
			Aircraft aircraft=Level.ActiveLevel.ActiveAircraft;
			SetAircraft(aircraft.transform.position, aircraft.transform.eulerAngles, aircraft.Velocita, aircraft.Altitude, aircraft.Vertical, aircraft.FuelLeft, aircraft.isOverSea);
		}

	
	}

    public RW_Coordinate getAircraftCoordinate()
    {
        return new RW_Coordinate(RW_WorldManager.instance.CurrentLongitude, RW_WorldManager.instance.CurrentLatitude);
    }

	public Vector3 getAircraftWorldPosition()
	{

        return RW_WorldManager.instance.WorldPositionFromCoords(RW_WorldManager.instance.CurrentLatitude, RW_WorldManager.instance.CurrentLongitude, Level.ActiveLevel.ActiveAircraft.transform.position.y);
	}

    /// <summary>
    /// Flips the selection and sends the newly selected target to the navigation manager; returns
    /// true when the mission target is now active.
    /// </summary>
    public bool SwitchMissionCustom()
    {
        missionTargetSelected = !missionTargetSelected;
        if (missionTargetSelected)
        {
            RW_NavigationManager.instance.SetTarget(MissionTarget);
        }
        else
        {
            RW_NavigationManager.instance.SetTarget(CustomTarget);
        }
        return missionTargetSelected;
    }

    /// <summary>
    /// The new mission target is sent on only while the mission target is selected; otherwise it is
    /// stored until SwitchMissionCustom selects it.
    /// </summary>
    public void SetMissionTarget(RW_NavigationTarget target)
    {
        MissionTarget = target;
        if (missionTargetSelected)
        {
            RW_NavigationManager.instance.SetTarget(MissionTarget);
        }
    }

	public float DistanceForMissionPoint()
	{
		return (Level.ActiveLevel.MissionReferencePoint.position-Level.ActiveLevel.ActiveAircraft.transform.position).magnitude;
	}

    public void SetAircraft(Vector3 position, Vector3 eulerangles, float speed, float altitude, bool vertical, float fuelLeft, bool isOverSea)
    {
		// The first sample only records the position; each later sample adds the straight-line
		// distance from the previous sample to distanceFlied.
		if ( lastAircraftPositionReadAlmostOneTime) {
			distanceFlied+=Vector3.Distance(lastAircraftPosition,position);
		}else
			lastAircraftPositionReadAlmostOneTime=true;
        lastAircraftPosition=AircraftPosition = position;
        AircraftEulerAngles = eulerangles;
        Speed = speed;
        Altitude = altitude;
        IsOverSea = isOverSea;
	
		if(lastYPosition!=-999)
		{
			// The raw rate is height change over deltaTime, blended in by deltaTime*10; at a 0.02
			// s step that takes 0.2 of the new rate per sample, which smooths spikes.
			VerticalSpeed=Mathf.Lerp(VerticalSpeed,((position.y-lastYPosition)/Time.deltaTime),Time.deltaTime*10);
		}	
		else
		{
			VerticalSpeed=0;
		}	
		lastYPosition=position.y;

        if (lastSpeed != -999)
        {
			DeltaSpeed=(speed-lastSpeed)/Time.deltaTime;
		}	
		else
		{
			DeltaSpeed=0;
		}	
		lastSpeed=speed;

        StructureTension = 0;
        GroundStructureTension = 0;
        if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.VOLO)
        {
            // Both tensions are reset first, so only the one matching the current state can be
            // nonzero; for example, warningSpeed 300, limitSpeed 200 and speed 400 give
            // (400-300)/200 = 0.5.
            StructureTension = Mathf.Clamp((speed - Level.ActiveLevel.ActiveAircraft.warningSpeed) / (Level.ActiveLevel.ActiveAircraft.limitSpeed), 0, 1);
        }
        else if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA)
        {
            GroundStructureTension = Mathf.Clamp((speed - Level.ActiveLevel.ActiveAircraft.groundWarningSpeed) / (Level.ActiveLevel.ActiveAircraft.groundLimitSpeed), 0, 1);
        }

		Vertical=vertical;
        FuelLeft = fuelLeft;
    }
}
