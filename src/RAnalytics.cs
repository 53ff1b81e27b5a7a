/*
 * Sends GameAnalytics design events whose id joins the given parts with colons.
 */
using UnityEngine;
using GameAnalyticsSDK;
public class RAnalytics : MonoBehaviour {

    public bool showDebug = true;

    public static void DesignEvents(string a, string b, string c = null, string d = null, string e= null){
		string strg = a + ":" +b;
		// Each optional part is checked on its own. For example, ("A", "B", null, "X") produces
		// "A:B:X", skipping the null.
		if(c != null){
			strg = strg + ":" + c;
		}
		if(d != null){
			strg = strg + ":" + d;
		}
		if(e != null){
			strg = strg + ":" + e;
		}
        GameAnalytics.NewDesignEvent(strg);
    }
}
