// Stand-in for the OneSignal push SDK: keeps the settings of the chained init; offline no push arrives, a test opens one with OpenNotification.
public static class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        None
    }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    // What EndInit committed.
    public static bool Initialized;
    public static string AppId;
    public static NotificationOpened NotificationOpenedHandler;
    public static OSInFocusDisplayOption InFocusDisplayOption;

    public static Builder StartInit(string appId)
    {
        return new Builder(appId);
    }

    // Calls the handler given at init, as tapping a notification would; false when there is none.
    public static bool OpenNotification(OSNotificationOpenedResult result)
    {
        NotificationOpened handler = NotificationOpenedHandler;
        if (handler == null)
            return false;
        handler(result);
        return true;
    }

    public class Builder
    {
        private readonly string appId;
        private NotificationOpened opened;
        private OSInFocusDisplayOption inFocus;

        internal Builder(string appId)
        {
            this.appId = appId;
        }

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            opened = handler;
            return this;
        }

        public Builder InFocusDisplaying(OSInFocusDisplayOption option)
        {
            inFocus = option;
            return this;
        }

        public void EndInit()
        {
            AppId = appId;
            NotificationOpenedHandler = opened;
            InFocusDisplayOption = inFocus;
            Initialized = true;
        }
    }
}
