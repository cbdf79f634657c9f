// Stand-in of the Unity engine: Debug (to Engine.LogWriter with its level), UnityException, Assertions.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static readonly object s_Lock = new object();
        internal static void Write(LogType type, string text)
        {
            var w = Engine.LogWriter;
            if (w == null) return;
            lock (s_Lock) { w.WriteLine("[" + type + "] " + text); w.Flush(); }
        }
        static string S(object m) => m == null ? "Null" : m.ToString();

        public static void Log(object message) => Write(LogType.Log, S(message));
        /// <summary>
        /// The context is ignored here; in Unity it links the console entry to that object.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, S(message));
        public static void LogWarning(object message) => Write(LogType.Warning, S(message));
        public static void LogError(object message) => Write(LogType.Error, S(message));
        public static void LogError(object message, Object context) => Write(LogType.Error, S(message));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message + "\n" + exception.StackTrace);
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}
