// Stand-in for UnityEngine.Events (UnityEvent, UnityAction): written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Listeners added at run time; Invoke calls a snapshot, so a listener may add or remove others.
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        // Calls a prefab wires (target component, method name, the argument set with it, if any); Instantiate keeps them, remapped.
        internal readonly List<(Object target, string method, object arg)> m_Persistent = new List<(Object, string, object)>();

        // Persistent calls run first, as in Unity; a method without parameters takes none of the event's.
        protected void InvokePersistent(params object[] args)
        {
            foreach (var p in m_Persistent.ToArray())
            {
                if (!p.target) continue;
                var m = p.target.GetType().GetMethod(p.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var a = m.GetParameters().Length == 0 ? null : p.arg != null ? new[] { Convert.ChangeType(p.arg, m.GetParameters()[0].ParameterType) } : args;
                m.Invoke(p.target, BindingFlags.DoNotWrapExceptions, null, a, null);
            }
        }

        protected void AddCall(Delegate call)
        {
            if (call != null) listeners.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            int i = listeners.IndexOf(call);
            if (i >= 0) listeners.RemoveAt(i);
        }

        protected Delegate[] Calls()
        {
            return listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction a in Calls()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> a in Calls()) a(arg0);
        }
    }
}
