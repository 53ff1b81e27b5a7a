/*
 * Wraps Unity's handheld activity indicator, showing the large Android spinner style and stopping
 * it.
 */
using UnityEngine;

public class MenuUtils {

    public static void StartActivityIndicator() {
        Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }

    public static void StopActivityIndicator()
    {
        Handheld.StopActivityIndicator();
    }
}
