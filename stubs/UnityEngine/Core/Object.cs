// Stand-in for UnityEngine (core object model: Object): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideInHierarchy = 1    }

    public class Object
    {
        static int s_NextId;
        internal int m_InstanceID;
        internal bool m_Destroyed;
        string m_Name;

        public Object()
        {
            m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
        }

        public virtual string name
        {
            get => m_Name;
            set => m_Name = value;
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            if (m_InstanceID == 0) m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
            return m_InstanceID;
        }

        public override string ToString() => (name ?? "") + " (" + GetType().FullName + ")";

        public override int GetHashCode() => GetInstanceID();

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return CompareBaseObjects(this, other as Object);
        }

        static bool IsAlive(Object o) => (object)o != null && !o.m_Destroyed;

        static bool CompareBaseObjects(Object a, Object b)
        {
            bool aAlive = IsAlive(a), bAlive = IsAlive(b);
            if (!aAlive && !bAlive) return true;
            if (!aAlive || !bAlive) return false;
            return ReferenceEquals(a, b);
        }

        public static implicit operator bool(Object o) => IsAlive(o);
        public static bool operator ==(Object a, Object b) => CompareBaseObjects(a, b);
        public static bool operator !=(Object a, Object b) => !CompareBaseObjects(a, b);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored, so assets are destroyed like scene objects; Unity
        /// refuses to destroy an asset and logs an error unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj)) return;
            Engine.DestroyNow(obj);
        }

        internal virtual void OnDestroyedInternal()
        {
            m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // Here a child's root gets marked and survives, unlike Unity, which only warns and
            // does nothing when the target is not a root GameObject or a component on one.
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = Engine.FindObjects(typeof(T), false);
            var arr = new T[list.Count];
            for (int i = 0; i < arr.Length; i++) arr[i] = (T)list[i];
            return arr;
        }

        public static Object FindObjectOfType(Type type)
        {
            var list = Engine.FindObjects(type, true);
            return list.Count > 0 ? list[0] : null;
        }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, null, null);

        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false, null, null);

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
            => Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)Instantiate((Object)original, parent, worldPositionStays);
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }

    public class MissingComponentException : Exception
    {
        public MissingComponentException() { }
    }
}
