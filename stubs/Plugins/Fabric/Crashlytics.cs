// Stand-in for Fabric's Crashlytics crash reporter: records the custom exceptions the game reports and sends nothing.
using System.Collections.Generic;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public class CustomException
        {
            public string Name;
            public string Reason;
            public string StackTrace;
        }

        // The reports in the order the game made them.
        public static readonly List<CustomException> CustomExceptions = new List<CustomException>();

        public static void RecordCustomException(string name, string reason, string stackTraceString)
        {
            CustomExceptions.Add(new CustomException { Name = name, Reason = reason, StackTrace = stackTraceString });
        }
    }
}
