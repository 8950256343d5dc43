// Stand-in for UnityEngine (core object model: GameObject): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;            // a prefab template (Resources/AssetBundle) or a clone being built: not in the scene
        internal bool m_DontDestroyOnLoad;
        internal bool m_Blank;              // made by the blank-prefab rule (see Blank in Resources.cs)
        internal int m_SceneHandle;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            base.name = name;
            Engine.InitGameObject(this, false);
            if (components != null)
                foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            base.name = name;
            Engine.InitGameObject(this, asset);
        }

        public GameObject gameObject => this;

        /// <summary>
        /// The first component stands for the Transform, and this gives null when the list is
        /// empty; in Unity every GameObject always has a Transform, so there it is never null.
        /// </summary>
        public Transform transform => m_Components.Count > 0 ? m_Components[0] as Transform : null;

        /// <summary>
        /// Any int is stored here; Unity logs an error and leaves the layer unchanged when the
        /// value lies outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get => m_Tag;
            // Any string is kept, unlike Unity, which throws a UnityException when the tag is not
            // defined in the Tag Manager.
            set => m_Tag = value;
        }

        // ---- active state ----
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed || !m_ActiveSelf) return false;
                var p = transform?.m_Parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        [Obsolete]
        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshState(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            if (c != null || !m_Blank || m_Destroyed) return c;
            return Blank.Adds(type) ? Engine.AddComponent(this, type) : Blank.AddOwn(this, type);
        }

        // The plain lookup, without the blank-prefab rule: for the engine's own searches.
        internal Component FindComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)FindComponent(typeof(T));
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T t) results.Add(t);
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            // the object called on is searched whatever its state; only inactive children are skipped
            var c = FindInChildren(this, type, includeInactive, true);
            return c == null && m_Blank && !m_Destroyed && Blank.Adds(type) ? Engine.AddComponent(this, type) : c;
        }

        static Component FindInChildren(GameObject go, Type type, bool includeInactive, bool self = false)
        {
            if (!includeInactive && !self && !go.m_ActiveSelf) return null;
            var c = go.FindComponent(type);
            if (c != null) return c;
            foreach (var child in go.transform.m_Children.ToArray())
            {
                c = FindInChildren(child.gameObject, type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            if (!includeInactive && !activeInHierarchy && !m_IsAsset) return;
            CollectInChildren(this, includeInactive, results);
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> results)
        {
            if (!includeInactive && !go.m_ActiveSelf) return;
            foreach (var c in go.m_Components)
                if (!c.m_Destroyed && c is T t) results.Add(t);
            foreach (var child in go.transform.m_Children.ToArray())
                CollectInChildren(child.gameObject, includeInactive, results);
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.m_IsAsset) continue;
                var c = t.gameObject.FindComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name) => Engine.FindGameObject(name);
    }
}
