// Stand-in for UnityEngine.SceneManagement: named scenes, loads as AsyncOperations finished on a following frame.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists in this stub; Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        internal SceneManager.SceneData Data => SceneManager.Get(m_Handle);
        public string name => Data?.Name;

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
                // Progress jumps straight to 0.9 on the first tick, and the load finishes on a
                // later tick once activation is allowed. Unity raises progress step by step while
                // it loads.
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

        public static Scene GetActiveScene() => new Scene(s_ActiveHandle);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Any scene name loads here, and the new scene gets build index -1. Unity logs an
            // error and returns null for a scene that is not in the build settings, and gives a
            // loaded scene its real build index.
            var op = new LoadOperation { Name = sceneName, BuildIndex = -1, Mode = mode };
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
            // The starting scene is always named Main at build index 0. Unity starts in whichever
            // scene the build opens first.
            s_ActiveHandle = s_NextHandle++;
            s_Scenes[s_ActiveHandle] = new SceneData { Name = "Main", BuildIndex = 0, Loaded = true };
        }
    }
}
