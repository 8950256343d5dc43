// Stand-in for UnityEngine.Debug: writes to the console (standard error) and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static bool developerConsoleVisible { get; set; }

        static readonly object s_Lock = new object();
        [ThreadStatic] static bool t_InHandler;   // a log written by a log handler is not handed on again

        internal static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message is string s ? s : message?.ToString() ?? "Null";
            lock (s_Lock)
            {
                string prefix = type == LogType.Log ? "" : "[" + type + "] ";
                Console.Error.WriteLine(prefix + text);
                if (type == LogType.Exception && !string.IsNullOrEmpty(stackTrace)) Console.Error.WriteLine(stackTrace);
            }
            if (t_InHandler) return;
            t_InHandler = true;
            try { Application.RaiseLog(text, stackTrace ?? "", type); }
            finally { t_InHandler = false; }
        }

        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, Format(format, args));

        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, Format(format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, Format(format, args));

        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, Format(format, args));

        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.ToString());
        public static void LogException(Exception exception, Object context) => LogException(exception);

        public static void LogAssertion(object message) => Write(LogType.Assert, message);
        public static void LogAssertionFormat(string format, params object[] args) => Write(LogType.Assert, Format(format, args));

        public static void Assert(bool condition)
        {
            if (!condition) Write(LogType.Assert, "Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write(LogType.Assert, message);
        }

        public static void Assert(bool condition, string message)
        {
            if (!condition) Write(LogType.Assert, message);
        }

        public static void Assert(bool condition, object message, Object context) => Assert(condition, message);

        public static void AssertFormat(bool condition, string format, params object[] args)
        {
            if (!condition) Write(LogType.Assert, Format(format, args));
        }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        public static void Break() { }
        public static void ClearDeveloperConsole() { }

        static string Format(string format, object[] args)
        {
            try { return args == null || args.Length == 0 ? format : string.Format(format, args); }
            catch (FormatException) { return format; }
        }
    }
}
