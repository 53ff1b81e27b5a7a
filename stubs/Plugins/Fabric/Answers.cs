// Stand-in for Fabric's Answers analytics: records the level events the game logs and sends nothing.
using System.Collections.Generic;

namespace Fabric.Answers
{
    public static class Answers
    {
        // Level names in the order the game logged them.
        public static readonly List<string> LevelStarts = new List<string>();
        public static readonly List<string> LevelEnds = new List<string>();

        public static void LogLevelStart(string level, Dictionary<string, object> customAttributes)
        {
            LevelStarts.Add(level);
        }

        public static void LogLevelEnd(string level)
        {
            LevelEnds.Add(level);
        }
    }
}
