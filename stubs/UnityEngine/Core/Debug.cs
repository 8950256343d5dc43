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
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Format(format, args));

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.ToString());

        static string Format(string format, object[] args)
        {
            // A bad format string is logged unchanged here, while Unity's LogFormat throws
            // FormatException. With no arguments the format skips string.Format, so doubled braces
            // stay doubled.
            try { return args == null || args.Length == 0 ? format : string.Format(format, args); }
            catch (FormatException) { return format; }
        }
    }
}
