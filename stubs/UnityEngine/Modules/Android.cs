// Stand-in for UnityEngine's Android Java bridge: the phone's Java side, a device. Each call is logged; a value call answers what the host set for the method (StandIn.SetNative), else a fixed device fact, else false/""/0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every Call, Get and GetStatic goes through Answer, which logs the call and converts the
    /// chosen value to the asked type with invariant culture; asking for an AndroidJavaObject gives
    /// a new one named after the method, so chained calls log that name.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        internal static readonly Dictionary<string, string> s_Answers = new Dictionary<string, string>();

        // Fixed facts of the device, like the fixed values of Screen and SystemInfo.
        static readonly Dictionary<string, object> s_Facts = new Dictionary<string, object>
        {
            ["getVersionName"] = "1.0.0",
            ["getAppVersionCode"] = 51,
            ["getMarketName"] = "standin",
            ["getUserAgent"] = "Mozilla/5.0 (Linux; Android 11; StandIn Device) AppleWebKit/537.36 (KHTML, like Gecko) Mobile Safari/537.36",
            ["getBuildTime"] = "2026-01-01 00:00:00",
            ["getDeviceLevelInfo"] = "{\"cpuName\":\"standin\",\"cpuHz\":2400,\"memory\":6144,\"gpuName\":\"standin\"}",
            ["getMaxMemory"] = 536870912L,
            ["_getTotalMemory"] = 6144f,
            ["_getAvailMemory"] = 3072f,
            ["height"] = Screen.height,
        };

        readonly string m_ClassName;

        /// <summary>
        /// The args are ignored here, unlike Unity, which passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        T Answer<T>(string name, object[] args)
        {
            string call = args == null ? "" : "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.m_ClassName : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            Debug.Log("Android: " + m_ClassName + "." + name + call);
            // clearing the clipboard clears what getClipboardText answers
            if (name == "clearClipboard") lock (s_Answers) s_Answers.Remove("getClipboardText");
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            object value;
            lock (s_Answers) value = s_Answers.TryGetValue(name, out var set) ? set : null;
            if (value == null && !s_Facts.TryGetValue(name, out value)) return typeof(T) == typeof(string) ? (T)(object)"" : default;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void Call(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T Get<T>(string fieldName) => Answer<T>(fieldName, null);
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, null);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
        public static int DetachCurrentThread() => 0;
    }
}
