/*
 * Records a flown path as markers. Start halves the aircraft's speed factors and sets
 * recordActive. Update then clones Reference at the aircraft's pose after each 500 units, parents
 * the clone under targetParent and links it into the course.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathRecorder : MonoBehaviour {
	public enum PathType{NormalPath,Slalom}
	public GameObject Reference;
	public GameObject targetParent;
	FlyPathCollider prevObject;
	public PathType pathType;
	
	int index;
	int total;
	public static bool recordActive = false;
	List<SlalomPathCollider> slaloms = new List<SlalomPathCollider>();

	// Use this for initialization
	Aircraft aircraft;
	Vector3 lastPos;
	void Start () {
		aircraft = Level.ActiveLevel.ActiveAircraft;
		aircraft.SpeedFactorH *= 0.5f;
		aircraft.SpeedFactorV *= 0.5f;
		lastPos = aircraft.transform.position;
		recordActive = true;
	}
	
	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance(lastPos,aircraft.transform.position);
		// Distance is measured straight from the last drop, so circling within 500 units drops
		// nothing.
		if (distance > 500)
		{
			Reference.transform.position = aircraft.transform.position;
			Reference.transform.eulerAngles = aircraft.transform.eulerAngles;
			
			GameObject instance = (GameObject) Instantiate(Reference);
			instance.transform.position = aircraft.transform.position;
			instance.transform.eulerAngles = aircraft.transform.eulerAngles;
			instance.transform.parent = targetParent.transform;
			
			// Names run "00", "01" and so on, and past 99 they grow to three digits.
			instance.name = string.Format("{0:00}",index);
			index ++;
			
			if (pathType == PathType.NormalPath)
			{
				FlyPathCollider t = instance.transform.Find("Lod1").Find("3dRect").GetComponent<FlyPathCollider>();
				if (prevObject != null) prevObject.next = t;
				prevObject = t;
			}
			if (pathType == PathType.Slalom)
			{
				SlalomPathCollider t = instance.transform.Find("Lod1").Find("3dRect").GetComponent<SlalomPathCollider>();
				slaloms.Add(t);
				// Because index is already incremented, slaloms number from 1 and every one gets a
				// total equal to the count so far.
				t.index = index;
				foreach (SlalomPathCollider item in slaloms) {
					item.total = index;
				}
			}
			
			instance.SetActive(true);
			lastPos = Level.ActiveLevel.ActiveAircraft.transform.position;
		}
	}
}
