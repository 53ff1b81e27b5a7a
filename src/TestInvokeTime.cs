/*
 * Times Invoke delays in real seconds. The first 5 s wait runs at normal speed; then timeScale is
 * halved and a second 5 s Invoke, counted in scaled time, takes about 10 real seconds.
 */
using UnityEngine;

public class TestInvokeTime : MonoBehaviour {
	private float startTime;
	// Use this for initialization
	void Start () {
		startTime = Time.realtimeSinceStartup;
		Invoke("TestMethod", 5.0F);
	}

	void TestMethod()
	{
		print("Real time taken 1: " + (Time.realtimeSinceStartup - startTime)); // Real time taken 1: 5.000095
		startTime = Time.realtimeSinceStartup;
		
		// This stays at 0.5 afterwards.
		Time.timeScale = 0.5F;
		
		Invoke("TestMethod2", 5.0F);
	}
	
	void TestMethod2()
	{
		print("Real time taken 2: " + (Time.realtimeSinceStartup - startTime));
	}
}
