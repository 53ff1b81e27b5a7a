using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The landing aid at one runway threshold of an airport, turned to the landing direction: an
/// aircraft set on it and facing its forward has the runway ahead. RW_WorldManager puts one at
/// each runway end; runwayOrder 0 and 1 are the two ends of the main runway (a play's reverse flag
/// picks 1), 2 and 3 those of the next runway, and so on.
/// </summary>
public class RW_ILS : MonoBehaviour
{
	/// <summary>
	/// Every ILS of the loaded world.
	/// </summary>
	public static List<RW_ILS> AllILSs = new List<RW_ILS>();

	public int runwayOrder;

	void Awake()
	{
		AllILSs.Add(this);
	}

	void OnDestroy()
	{
		AllILSs.Remove(this);
	}
}
