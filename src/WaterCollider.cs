/*
 * Sinks the object from its start position by about five units at a quarter unit per second,
 * taking about 20 seconds, while its box collider's center swings between -2 and +2 on Y.
 */
using UnityEngine;

public class WaterCollider : MonoBehaviour {

    BoxCollider bc;
    Vector3 pos;
    float offset;
	// Use this for initialization
	void Start () {
        bc = GetComponent<BoxCollider>();
        pos = transform.position;
        offset = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        bc.center = Vector3.up * Mathf.Cos(Time.time) * 2;
        if (offset < 5f)
            offset += Time.deltaTime/4;

        transform.position = pos - offset * Vector3.up;
	}
}
