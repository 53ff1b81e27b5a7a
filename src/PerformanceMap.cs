/*
 * Static timer that gathers log lines between Start and End and prints them together; call Start
 * first.
 */
using UnityEngine;

// Used to log performance issues
public class PerformanceMap
{
	static float starttime;
	static float lasttime;
	static string log;

	public static void Start()
	{
		log = string.Empty;
		starttime = lasttime = Time.realtimeSinceStartup;
	}

	public static void Log(string debug)
	{
		// Each line shows milliseconds since Start, then since the previous Log, padded to six
		// digits.
		log += string.Format("\n{0:000000} {1:000000} - {2}", (Time.realtimeSinceStartup - starttime) * 1000.0f, (Time.realtimeSinceStartup - lasttime) * 1000.0f, debug);
		lasttime = Time.realtimeSinceStartup;
	}

	public static void End()
	{
		Log("End");
		Debug.LogFormat("Log Performance:\n{0}", log);
	}
}
