// Stand-in for UnityEngine.SceneManagement: named scenes, loads as AsyncOperations finished on a following frame.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public enum UnloadSceneOptions
    {
        None = 0,
        UnloadAllEmbeddedSceneObjects = 1
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        internal SceneManager.SceneData Data => SceneManager.Get(m_Handle);

        public int handle => m_Handle;
        public string name => Data?.Name;
        public string path => Data == null ? null : "Assets/Scenes/" + Data.Name + ".unity";
        public int buildIndex => Data?.BuildIndex ?? -1;
        public bool isLoaded => Data != null && Data.Loaded;
        public bool isDirty => false;
        public bool IsValid() => Data != null;

        public int rootCount => GetRootGameObjects().Length;

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            GetRootGameObjects(list);
            return list.ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            foreach (var go in Engine.Roots())
                if (go.m_SceneHandle == m_Handle && !go.m_DontDestroyOnLoad) rootGameObjects.Add(go);
        }

        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
    }

    public static class SceneManager
    {
        internal sealed class SceneData
        {
            public string Name;
            public int BuildIndex;
            public bool Loaded;
        }

        sealed class LoadOperation : AsyncOperation
        {
            public string Name;
            public int BuildIndex;
            public LoadSceneMode Mode;

            internal override bool Tick()
            {
                if (m_Progress < 0.9f)
                {
                    m_Progress = 0.9f;
                    if (!allowSceneActivation) return false;
                }
                if (!allowSceneActivation) return false;
                DoLoad(Name, BuildIndex, Mode);
                Complete();
                return true;
            }
        }

        sealed class UnloadOperation : AsyncOperation
        {
            public int Handle;

            internal override bool Tick()
            {
                DoUnload(Handle);
                Complete();
                return true;
            }
        }

        static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        static int s_NextHandle = 1;
        internal static int s_ActiveHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneManager()
        {
            Reset();
        }

        internal static SceneData Get(int handle) => s_Scenes.TryGetValue(handle, out var d) ? d : null;

        public static int sceneCount
        {
            get
            {
                int n = 0;
                foreach (var d in s_Scenes.Values) if (d.Loaded) n++;
                return n;
            }
        }

        public static int sceneCountInBuildSettings => 1;

        public static Scene GetActiveScene() => new Scene(s_ActiveHandle);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            var old = GetActiveScene();
            s_ActiveHandle = scene.handle;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        public static Scene GetSceneAt(int index)
        {
            int i = 0;
            foreach (var kv in s_Scenes)
                if (kv.Value.Loaded && i++ == index) return new Scene(kv.Key);
            return default;
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (var kv in s_Scenes)
                if (kv.Value.Loaded && kv.Value.Name == name) return new Scene(kv.Key);
            return default;
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (var kv in s_Scenes)
                if (kv.Value.Loaded && kv.Value.BuildIndex == buildIndex) return new Scene(kv.Key);
            return default;
        }

        public static Scene CreateScene(string sceneName)
        {
            int h = s_NextHandle++;
            s_Scenes[h] = new SceneData { Name = sceneName, BuildIndex = -1, Loaded = true };
            return new Scene(h);
        }

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new LoadOperation { Name = sceneName, BuildIndex = -1, Mode = mode };
            op.Schedule();
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            var op = new LoadOperation { Name = "Scene" + sceneBuildIndex, BuildIndex = sceneBuildIndex, Mode = mode };
            op.Schedule();
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.IsValid()) return null;
            var op = new UnloadOperation { Handle = scene.handle };
            op.Schedule();
            return op;
        }

        static void DoLoad(string name, int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var h in new List<int>(s_Scenes.Keys))
                    if (s_Scenes[h].Loaded) DoUnload(h);
            }
            int handle = s_NextHandle++;
            s_Scenes[handle] = new SceneData { Name = name, BuildIndex = buildIndex, Loaded = true };
            var scene = new Scene(handle);
            if (mode == LoadSceneMode.Single)
            {
                var old = GetActiveScene();
                s_ActiveHandle = handle;
                try { activeSceneChanged?.Invoke(old, scene); }
                catch (Exception e) { Debug.LogException(e); }
            }
            try { sceneLoaded?.Invoke(scene, mode); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void DoUnload(int handle)
        {
            var d = Get(handle);
            if (d == null || !d.Loaded) return;
            Engine.DestroyScene(go => go.m_SceneHandle == handle && !go.m_DontDestroyOnLoad);
            d.Loaded = false;
            try { sceneUnloaded?.Invoke(new Scene(handle)); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Reset()
        {
            s_Scenes.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            s_NextHandle = 1;
            s_ActiveHandle = s_NextHandle++;
            s_Scenes[s_ActiveHandle] = new SceneData { Name = "Main", BuildIndex = 0, Loaded = true };
        }
    }
}
