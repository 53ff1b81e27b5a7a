// Stand-in for the UniRate rating-prompt plug-in: never prompts by itself; a test gives the user's answer with the Raise* methods.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    public event Action OnUserAttemptToRate;
    public event Action OnUserDeclinedToRate;
    public event Action OnUserWantReminderToRate;

    public void RaiseUserAttemptToRate()
    {
        Action handler = OnUserAttemptToRate;
        if (handler != null)
            handler();
    }

    public void RaiseUserDeclinedToRate()
    {
        Action handler = OnUserDeclinedToRate;
        if (handler != null)
            handler();
    }

    public void RaiseUserWantReminderToRate()
    {
        Action handler = OnUserWantReminderToRate;
        if (handler != null)
            handler();
    }
}
