// Stand-in for Unity's Debug: log lines go to Console.Out and to FrameLoop.Logs.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        /// <summary>
        /// This is always false here, while in Unity it is true in the Editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        static void Write(string line)
        {
            lock (FrameLoop.Logs)
            {
                FrameLoop.Logs.Add(line);
                Console.Out.WriteLine(line);
            }
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(Text(message)); }
        public static void Log(object message, Object context) { Write(Text(message)); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }

        public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
        public static void LogWarning(object message, Object context) { Write("Warning: " + Text(message)); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: " + string.Format(format, args)); }

        public static void LogError(object message) { Write("Error: " + Text(message)); }
        public static void LogError(object message, Object context) { Write("Error: " + Text(message)); }

        public static void LogException(Exception exception) { Write("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { Write("Exception: " + exception); }
    }
}
