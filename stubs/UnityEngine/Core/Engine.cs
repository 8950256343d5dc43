// Stand-in for UnityEngine (the player loop: object registry, lifecycle messages, frame loop): written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class InvokeEntry
        {
            public string Method;
            public float Next;
            public float Repeat;
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();
        internal static readonly ConcurrentQueue<Action> s_MainQueue = new ConcurrentQueue<Action>();
        internal static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        internal static int s_MainThreadId = -1;
        internal static int s_FrameIndex;   // counts frames from their start (Time.frameCount counts them at their end)
        static float s_FixedAccumulator;

        internal static bool IsMainThread => s_MainThreadId < 0 || s_MainThreadId == Environment.CurrentManagedThreadId;

        // ---------------- registry ----------------
        internal static void InitGameObject(GameObject go, bool asset)
        {
            go.m_IsAsset = asset;
            var t = (Transform)Activator.CreateInstance(typeof(Transform), true);
            t.m_GameObject = go;
            go.m_Components.Add(t);
            if (!asset) Register(go);
        }

        internal static void Register(GameObject go)
        {
            go.m_SceneHandle = UnityEngine.SceneManagement.SceneManager.s_ActiveHandle;
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
        }

        internal static List<GameObject> Roots()
        {
            var list = new List<GameObject>();
            foreach (var go in s_Objects)
                if (!go.m_Destroyed && !go.m_IsAsset && go.transform.m_Parent == null) list.Add(go);
            return list;
        }

        internal static List<Object> FindObjects(Type type, bool firstOnly)
        {
            var result = new List<Object>();
            foreach (var go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                else
                    foreach (var c in go.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
                if (firstOnly && result.Count > 0) break;
            }
            return result;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var go in SceneObjects())
                    if (go.name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool fromRoot = name[0] == '/';
            var path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? "" : path.Substring(slash + 1);
            foreach (var go in SceneObjects())
            {
                if (go.name != first) continue;
                if (fromRoot && go.transform.m_Parent != null) continue;
                var t = rest.Length == 0 ? go.transform : go.transform.Find(rest, false);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static void SetParentRaw(Transform t, Transform p)
        {
            t.m_Parent?.m_Children.Remove(t);
            t.m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(t);
                SetScene(t, p.gameObject.m_SceneHandle);
            }
        }

        static void SetScene(Transform t, int handle)
        {
            t.gameObject.m_SceneHandle = handle;
            foreach (var c in t.m_Children) SetScene(c, handle);
        }

        // ---------------- components ----------------
        internal static Component AddComponent(GameObject go, Type type, Action<Component> beforeAwake = null)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform))
                return go.transform as RectTransform ?? ReplaceWithRectTransform(go);
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type " + type.FullName);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first required type is added here, although Unity's RequireComponent
                // can name up to three types.
                var req = rc.m_Type0;
                if (req != null && go.FindComponent(req) == null && !req.IsAbstract) AddComponent(go, req);
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.FindComponent(type) != null)
                return go.FindComponent(type);
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(go, c);
            beforeAwake?.Invoke(c);
            if (c is MonoBehaviour mb && !go.m_IsAsset) Reconcile(mb);
            return c;
        }

        internal static void AttachComponent(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
        }

        internal static RectTransform ReplaceWithRectTransform(GameObject go)
        {
            var old = go.transform;
            var rt = (RectTransform)Activator.CreateInstance(typeof(RectTransform), true);
            rt.m_GameObject = go;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = rt;
            }
            foreach (var child in old.m_Children)
            {
                child.m_Parent = rt;
                rt.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Destroyed = true;
            go.m_Components[0] = rt;
            rt.SetLocalPosition(old.m_LocalPosition);
            return rt;
        }

        // ---------------- lifecycle ----------------
        static void Reconcile(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            var go = mb.m_GameObject;
            if (go.activeInHierarchy && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Invoke(mb, "Awake");
                if (mb.m_Destroyed) return;
            }
            bool should = mb.m_Enabled && go.activeInHierarchy;
            if (should && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                Messages.Invoke(mb, "OnEnable");
            }
            else if (!should && mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Messages.Invoke(mb, "OnDisable");
            }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (b is MonoBehaviour mb && !b.m_GameObject.m_IsAsset) Reconcile(mb);
        }

        /// <summary>Brings every behaviour under go in line with the active state (Awake, OnEnable, OnDisable, coroutines stop).</summary>
        internal static void RefreshState(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go.transform, all);
            foreach (var g in all)
            {
                if (g.m_Destroyed || g.m_IsAsset) continue;
                foreach (var c in g.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                    Reconcile(mb);
                    if (!g.activeInHierarchy) mb.StopAllCoroutines();
                }
            }
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (var c in t.m_Children.ToArray()) Collect(c, all);
        }

        // ---------------- destroy ----------------
        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add((obj, Time.time + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    break;
                case ScriptableObject so:
                    Messages.Invoke(so, "OnDisable");
                    Messages.Invoke(so, "OnDestroy");
                    so.OnDestroyedInternal();
                    break;
                default:
                    obj.OnDestroyedInternal();
                    break;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_EnableCalled)
                {
                    mb.m_EnableCalled = false;
                    Messages.Invoke(mb, "OnDisable");
                }
                if (mb.m_Awoken) Messages.Invoke(mb, "OnDestroy");
                mb.StopAllCoroutines();
                mb.m_Invokes.Clear();
            }
            c.m_GameObject?.m_Components.Remove(c);
            c.OnDestroyedInternal();
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go.transform, all);
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_EnableCalled && !mb.m_Destroyed)
                    {
                        mb.m_EnableCalled = false;
                        Messages.Invoke(mb, "OnDisable");
                    }
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        if (mb.m_Awoken) Messages.Invoke(mb, "OnDestroy");
                        mb.StopAllCoroutines();
                        mb.m_Invokes.Clear();
                    }
            go.transform.m_Parent?.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            foreach (var g in all)
            {
                foreach (var c in g.m_Components) c.OnDestroyedInternal();
                g.OnDestroyedInternal();
            }
            s_Objects.RemoveAll(o => o.m_Destroyed);
        }

        // ---------------- invoke ----------------
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            if (Messages.Find(mb.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            mb.m_Invokes.Add(new InvokeEntry { Method = method, Next = Time.time + time, Repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Invokes.Count == 0) continue;
                foreach (var e in mb.m_Invokes.ToArray())
                {
                    if (Time.time < e.Next || !mb.m_Invokes.Contains(e)) continue;
                    if (e.Repeat < 0f) mb.m_Invokes.Remove(e);
                    else e.Next += e.Repeat > 0f ? e.Repeat : Time.deltaTime;
                    Messages.Invoke(mb, e.Method);
                    if (mb.m_Destroyed) break;
                }
            }
        }

        // ---------------- frame ----------------
        static void CallAll(string message, bool needStarted)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_EnableCalled || (needStarted && !mb.m_Started)) continue;
                if (Messages.Find(mb.GetType(), message, 0) == null) continue;
                Messages.Invoke(mb, message);
            }
        }

        static void StartPass()
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_EnableCalled || mb.m_Started) continue;
                mb.m_Started = true;
                if (Messages.Invoke(mb, "Start") is IEnumerator e && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                    mb.StartCoroutine(e);
            }
        }

        internal static void RunFrame(float deltaTime)
        {
            s_MainThreadId = Environment.CurrentManagedThreadId;
            s_FrameIndex++;
            Time.BeginFrame(deltaTime);

            // what was posted before the frame began: a callback's own requests answer on a later frame
            for (int n = s_MainQueue.Count; n > 0 && s_MainQueue.TryDequeue(out var action); n--)
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            Input.BeginFrame();

            foreach (var op in s_Operations.ToArray())
            {
                bool done;
                try { done = op.Tick(); }
                catch (Exception e) { Debug.LogException(e); done = true; }
                if (done) s_Operations.Remove(op);
            }

            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            StartPass();

            s_FixedAccumulator += Time.deltaTime;
            int steps = 0;
            List<Object> bodies = null;
            // Fixed steps are capped at ten per frame, and any time left over is dropped, where
            // Unity instead bounds catch-up by Time.maximumDeltaTime. For example, with
            // fixedDeltaTime 0.02 and a Time.deltaTime of 0.5, ten steps consume 0.2 s and the
            // remaining 0.3 s is discarded.
            while (Time.fixedDeltaTime > 0f && s_FixedAccumulator >= Time.fixedDeltaTime && steps < 10)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                steps++;
                Time.s_InFixedStep = true;
                CallAll("FixedUpdate", true);
                foreach (Rigidbody body in bodies ??= FindObjects(typeof(Rigidbody), false)) body.Step(Time.fixedDeltaTime);
                Coroutines.ResumeFixed();
                Time.s_InFixedStep = false;
                Time.s_FixedTime += Time.fixedDeltaTime;
            }
            if (steps == 10) s_FixedAccumulator = 0f;

            CallAll("Update", true);
            RunInvokes();
            Coroutines.ResumeUpdate();
            CallAll("LateUpdate", true);
            Coroutines.ResumeEndOfFrame();

            foreach (var d in s_PendingDestroy.ToArray())
            {
                if (d.time > Time.time) continue;
                s_PendingDestroy.Remove(d);
                try { DestroyNow(d.obj); }
                catch (Exception e) { Debug.LogException(e); }
            }

            Time.EndFrame();
        }

        internal static void SendToAll(string message, object arg)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || mb.gameObject.m_IsAsset || !mb.gameObject.activeInHierarchy) continue;
                var m = Messages.Find(mb.GetType(), message, arg != null ? 1 : 0);
                if (m != null) Messages.Call(mb, m, arg);
            }
        }

        internal static void DestroyScene(Func<GameObject, bool> which)
        {
            foreach (var go in Roots())
                if (!go.m_Destroyed && which(go))
                {
                    try { DestroyNow(go); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }

        internal static void Reset()
        {
            // an object made while another is destroyed (a singleton asked for in OnDestroy) goes too
            for (var roots = Roots(); roots.Count > 0; roots = Roots())
                foreach (var go in roots)
                {
                    try { DestroyNow(go); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
            while (s_MainQueue.TryDequeue(out _)) { }
            s_Operations.Clear();
            s_FixedAccumulator = 0f;
            s_FrameIndex = 0;
            Coroutines.Reset();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Application.Reset();
            lock (AndroidJavaObject.s_Answers) AndroidJavaObject.s_Answers.Clear();
            s_MainThreadId = -1;
        }
    }

    /// <summary>Unity messages (Awake, Update, SendMessage, Invoke ...) found by name on project classes, cached per type.</summary>
    internal static class Messages
    {
        static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> s_Cache = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            return s_Cache.GetOrAdd((type, name, argCount), k =>
            {
                for (var t = k.Item1; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == k.Item2 && !m.IsGenericMethodDefinition && m.GetParameters().Length == k.Item3) return m;
                }
                return null;
            });
        }

        internal static object Invoke(object target, string name)
        {
            var m = Find(target.GetType(), name, 0);
            return m == null ? null : Call(target, m, null);
        }

        internal static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    if (arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                    args = new[] { arg };
                }
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                var m1 = Find(mb.GetType(), name, 1);
                var m0 = Find(mb.GetType(), name, 0);
                var m = value != null ? (m1 ?? m0) : (m0 ?? m1);
                if (m == null) continue;
                any = true;
                Call(mb, m, value);
            }
            return any;
        }
    }
}
