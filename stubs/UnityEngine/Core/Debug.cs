// Engine stand-in: Debug writes one line a message to standard output and tells Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, null); }
        /// <summary>
        /// Every overload that takes a context drops it; Unity keeps it to point the console
        /// message at that object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }
        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.Out.WriteLine(prefix + text + (string.IsNullOrEmpty(stackTrace) ? "" : Environment.NewLine + stackTrace));
            Application.Report(text, stackTrace ?? "", type);
        }
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Fixed true here; in Unity it is false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        internal static void Report(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        internal static void ClearLogListeners() { logMessageReceived = null; }
    }
}
