/*
 * In Awake, subscribes to the three rating outcomes of the UniRate component and sends two
 * analytics design events for each: a shared prompt event and one naming the user's choice.
 * Without a UniRate component nothing is subscribed.
 */
using UnityEngine;

public class UnirateHandler : MonoBehaviour
{
    void Awake()
    {
        var rate = GetComponent<UniRate>();
        if (rate == null)
            return;

        rate.OnUserAttemptToRate += () =>
        {
            
            RAnalytics.DesignEvents("POPUPRATE", "Prompt");
            RAnalytics.DesignEvents("POPUPRATE", "AttemptToRate");

        };
        rate.OnUserDeclinedToRate += () =>
        {
            RAnalytics.DesignEvents("POPUPRATE", "Prompt");
            RAnalytics.DesignEvents("POPUPRATE", "DeclinedToRate");
        };
        rate.OnUserWantReminderToRate += () =>
        {
            RAnalytics.DesignEvents("POPUPRATE", "Prompt");
            RAnalytics.DesignEvents("POPUPRATE", "WantReminderToRate");

        };

    }

}
