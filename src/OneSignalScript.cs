/*
 * Initialises the OneSignal push SDK on Start with the static app id, registering an
 * opened-notification handler and showing nothing in-focus.
 */
using UnityEngine;

public class OneSignalScript : MonoBehaviour {
  public static string APP_ID = "YOUR_ONESIGNAL_APP_ID";

  void Start () {
		OneSignal.StartInit(APP_ID).
        HandleNotificationOpened(HandleNotificationOpened).
        InFocusDisplaying(OneSignal.OSInFocusDisplayOption.None).
        EndInit();
	}

  private static void HandleNotificationOpened(OSNotificationOpenedResult result) {
     

  }
}
