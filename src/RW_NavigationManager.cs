using UnityEngine;
using System.Linq;

/// <summary>
/// Works out, each frame, where the navigation target lies from the active aircraft: the distance,
/// the heading to fly, and the runway heading when the target's ILS is in the loaded world. The
/// compass and the mission distance check read it. The object sits in the level scene.
/// </summary>
public class RW_NavigationManager : MonoBehaviour
{
	/// <summary>
	/// Distance in metres on the ground plane; Heading is the world yaw from the aircraft to the
	/// target (0 is +z, 90 is +x), comparable with the aircraft's eulerAngles.y; Orientation is the
	/// rotation of the target's ILS, whose y is the landing heading.
	/// </summary>
	public class State
	{
		public float Distance;
		public float Heading;
		public Vector3 Orientation;
		public bool isILSAvailable;
	}

	[HideInInspector]
	public static RW_NavigationManager instance;

	[HideInInspector]
	public State NavigationState = new State();

	private RW_NavigationTarget target;

	void Awake()
	{
		instance = this;
	}

	public void SetTarget(RW_NavigationTarget navigationTarget)
	{
		target = navigationTarget;
		UpdateState();
	}

	void Update()
	{
		UpdateState();
	}

	private void UpdateState()
	{
		if (target == null || Level.ActiveLevel == null || Level.ActiveLevel.ActiveAircraft == null)
		{
			return;
		}

		// The ILS of the target's runway end when the airport is built; otherwise the target is
		// the place of the airport list, and there is no runway heading.
		RW_ILS ils = null;
		GameObject airportObject = (target.Runway < 0) ? null : GameObject.Find(target.Ident);
		if (airportObject != null)
		{
			ils = airportObject.GetComponentsInChildren<RW_ILS>().FirstOrDefault(a => a.runwayOrder == target.Runway);
		}

		Vector3 targetPosition;
		if (ils != null)
		{
			targetPosition = ils.transform.position;
		}
		else
		{
			RW_Airport airport = RW_Main.getAirport(target.Ident);
			targetPosition = RW_WorldManager.instance.WorldPositionFromCoords(airport.Latitude, airport.Longitude);
		}

		Vector3 offset = targetPosition - Level.ActiveLevel.ActiveAircraft.transform.position;
		offset.y = 0;

		NavigationState.Distance = offset.magnitude;
		NavigationState.Heading = ((float)(System.Math.Atan2(offset.x, offset.z) * Mathf.Rad2Deg) + 360f) % 360f;
		NavigationState.isILSAvailable = (ils != null);
		NavigationState.Orientation = (ils != null) ? ils.transform.eulerAngles : Vector3.zero;
	}
}
