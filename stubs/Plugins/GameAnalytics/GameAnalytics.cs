// Stand-in for the GameAnalytics SDK: records the design events the game sends and sends nothing.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        // Event ids as the game passed them ("a:b[:c...]"), in order.
        public static readonly List<string> DesignEvents = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            DesignEvents.Add(eventName);
        }
    }
}
