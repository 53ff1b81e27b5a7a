using UnityEngine;
using System.Linq;

/// <summary>
/// Reference points that the levels place the aircraft and the mission objects from.
/// </summary>
public class RW_ReferencePoint
{
	/// <summary>The slope of the runways' approach path, in degrees.</summary>
	public const float GlidePath = 3f;

	/// <summary>
	/// The mission reference: as below, pitched up the glide path, so that forward * distance is a
	/// point on the approach path, distance along it from the threshold.
	/// </summary>
	public static Transform CreateLinkedToILS(string ident, bool reverse, string name)
	{
		return CreateLinkedToILS(ident, reverse, Vector3.zero, new Vector3(-GlidePath, 0, 0), name);
	}

	/// <summary>
	/// A new object, named name, that is a child of the airport's ILS (runwayOrder 1 with reverse,
	/// 0 without), so it moves with it. It sits on the threshold and looks out along the approach:
	/// turned 180 degrees from the ILS, so that ILS.forward * distance is a point on the approach
	/// and an aircraft there facing back (+180) lands on the runway. position and eulerAngles are
	/// local to that. The airport must be loaded and have that ILS.
	/// </summary>
	public static Transform CreateLinkedToILS(string ident, bool reverse, Vector3 position, Vector3 eulerAngles, string name)
	{
		int runwayOrder = reverse ? 1 : 0;
		RW_ILS ils = GameObject.Find(ident).GetComponentsInChildren<RW_ILS>().First(a => a.runwayOrder == runwayOrder);

		GameObject point = new GameObject(name);
		point.transform.parent = ils.transform;
		point.transform.localPosition = position;
		point.transform.localEulerAngles = new Vector3(0, 180, 0) + eulerAngles;
		return point.transform;
	}
}
