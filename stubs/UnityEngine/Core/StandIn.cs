// Stand-in for UnityEngine (the engine's own player loop): the entry that the host and the tests drive.
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class StandIn
    {
        static string s_DataFolder;
        static string s_ResourcesFolder;

        /// <summary>Folder holding persistentDataPath (DataFolder/persistent), temporaryCachePath (DataFolder/cache) and dataPath (DataFolder/data).</summary>
        public static string DataFolder
        {
            get => s_DataFolder ??= Path.Combine(Path.GetTempPath(), "unity-standin");
            set
            {
                s_DataFolder = value;
                PlayerPrefs.Reset();
            }
        }

        /// <summary>The repository's Resources/ folder (TextAssets for Resources.Load).</summary>
        public static string ResourcesFolder
        {
            get => s_ResourcesFolder ??= FindResources();
            set
            {
                s_ResourcesFolder = value;
                Resources.Reset();
            }
        }

        // From the build output, else from this source file (a BUILD_SLOT build puts the output elsewhere).
        static string FindResources([CallerFilePath] string source = "")
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(source) })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
                        return Path.Combine(dir.FullName, "Resources");
            return Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        /// <summary>Runs one frame: main-thread queue, input, FixedUpdate steps, Update, coroutines, LateUpdate, end of frame, destroys; then advances Time.</summary>
        public static void RunFrame(float deltaTime = 1f / 60f) => Engine.RunFrame(deltaTime);

        /// <summary>Runs action on the main thread at the start of the next frame (thread-safe).</summary>
        public static void Post(Action action)
        {
            if (action != null) Engine.s_MainQueue.Enqueue(action);
        }

        /// <summary>Input.GetKeyDown(key) (and GetKey) is true during the next frame, GetKeyUp the frame after.</summary>
        public static void PressKey(KeyCode key) => Input.Press(key);

        /// <summary>A finger (screen pixels) down at from in the next frame, moved to to over ten frames, lifted in the one after: Input's touch and mouse button 0.</summary>
        public static void Drag(Vector2 from, Vector2 to) => Input.Drag(from, to, 10);

        public static void Quit() => Application.Quit();

        /// <summary>What the phone's Java side answers for a method from now on (a value of its return type, as text).</summary>
        public static void SetNative(string method, string value)
        {
            lock (AndroidJavaObject.s_Answers) AndroidJavaObject.s_Answers[method] = value;
        }

        /// <summary>The image file (a PNG) that the phone's camera sees from now on: the frames of a WebCamTexture (null: black frames).</summary>
        public static string CameraImage { get; set; }

        /// <summary>The app goes to the background (paused) or comes back: OnApplicationFocus and OnApplicationPause to every active behaviour in the phone's order.</summary>
        public static void Pause(bool paused)
        {
            if (!paused) Engine.SendToAll("OnApplicationPause", false);
            Engine.SendToAll("OnApplicationFocus", !paused);
            if (paused) Engine.SendToAll("OnApplicationPause", true);
        }

        /// <summary>Destroys every object and clears scenes, time, queues, caches (tests call it between tests).</summary>
        public static void Reset()
        {
            Engine.Reset();
            CameraImage = null;
        }
    }
}
