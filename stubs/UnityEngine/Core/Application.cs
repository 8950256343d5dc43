// Stand-in for UnityEngine.Application: the Android player the app is built for, whose paths lie under StandIn.DataFolder.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum UserAuthorization
    {
        WebCam = 1    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Action<bool> focusChanged;
        public static event Action lowMemory;

        static bool s_Quitting;

        /// <summary>
        /// The platform is fixed at Android in this stub. Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isMobilePlatform => true;
        public static string version => "1.0.0";
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; } = true;

        public static string persistentDataPath => Dir("persistent");
        public static string temporaryCachePath => Dir("cache");
        public static string dataPath => Dir("data");
        public static string streamingAssetsPath => Dir(Path.Combine("data", "StreamingAssets"));

        static string Dir(string sub)
        {
            var p = Path.Combine(StandIn.DataFolder, sub);
            Directory.CreateDirectory(p);
            return p;
        }

        public static void Quit() => Quit(0);

        /// <summary>
        /// Raises OnApplicationQuit and quitting and saves PlayerPrefs, but the process keeps
        /// running and exitCode is ignored. In Unity's player, Quit ends the application.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (s_Quitting) return;
            s_Quitting = true;
            Engine.SendToAll("OnApplicationQuit", null);
            try { quitting?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Only logs the url. Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            var op = new AsyncOperation();
            op.Schedule();
            return op;
        }

        // the phone's user grants the camera when asked
        public static bool HasUserAuthorization(UserAuthorization mode) => true;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            try { logMessageReceivedThreaded?.Invoke(condition, stackTrace, type); }
            catch (Exception) { }
            var h = logMessageReceived;
            if (h == null) return;
            if (Engine.IsMainThread)
            {
                try { h(condition, stackTrace, type); }
                catch (Exception) { }
            }
            else
                StandIn.Post(() => logMessageReceived?.Invoke(condition, stackTrace, type));
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            quitting = null;
            focusChanged = null;
            lowMemory = null;
            s_Quitting = false;
            targetFrameRate = -1;
            runInBackground = true;
        }
    }
}
