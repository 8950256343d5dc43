/*
 * Extension methods that let a caller drop a delegate whose target object has gone away before
 * invoking it. Each CanInvoke overload covers Action with zero to six parameters or Func with one
 * to four type arguments. It returns the same delegate when Available accepts its Target, and null
 * otherwise, so the usual call is callback.CanInvoke()?.Invoke(...). All overloads share the one
 * private check and keep no state.
 */
using System;

namespace Core.Tool
{
    public static class ActionExtensions
    {
        /// <summary>
        /// Returning null rather than throwing lets the caller chain ?.Invoke(), so a callback on a
        /// destroyed target is silently skipped. A null callback gives a null Target, passes the
        /// check and comes back as null.
        /// </summary>
        public static Action CanInvoke(this Action callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Action<T> CanInvoke<T>(this Action<T> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Action<T, T1> CanInvoke<T, T1>(this Action<T, T1> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Action<T, T1, T2> CanInvoke<T, T1, T2>(this Action<T, T1, T2> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Action<T, T1, T2, T3> CanInvoke<T, T1, T2, T3>(this Action<T, T1, T2, T3> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Action<T, T1, T2, T3, T4> CanInvoke<T, T1, T2, T3, T4>(this Action<T, T1, T2, T3, T4> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Action<T, T1, T2, T3, T4, T5> CanInvoke<T, T1, T2, T3, T4, T5>(
            this Action<T, T1, T2, T3, T4, T5> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        /// <summary>
        /// Func overloads use the same check. A caller using ?.Invoke() gets null instead of a
        /// result when the delegate is dropped.
        /// </summary>
        public static Func<T> CanInvoke<T>(this Func<T> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Func<T, T1> CanInvoke<T, T1>(this Func<T, T1> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Func<T, T1, T2> CanInvoke<T, T1, T2>(this Func<T, T1, T2> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        public static Func<T, T1, T2, T3> CanInvoke<T, T1, T2, T3>(this Func<T, T1, T2, T3> callback)
        {
            if (Available(callback?.Target))
            {
                return callback;
            }

            return null;
        }

        /// <summary>
        /// A target counts as gone when it reports itself equal to null, as a destroyed Unity
        /// object does. Static methods have a null Target, so their callbacks are kept, and a
        /// null callback is returned as null anyway. The delegates
        /// parameter is never read.
        /// </summary>
        private static bool Available(object Target, Delegate[] delegates = null)
        {
            // Target.Equals(null) relies on the target's own Equals override. A plain object never
            // equals null, so only types whose override returns true, such as a UnityEngine.Object
            // after it is destroyed, are rejected.
            if (Target == null || !Target.Equals(null))
            {
                return true;
            }

            return false;
        }
    }
}
