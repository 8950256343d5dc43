// Stand-in for UnityEngine (coroutines, yield instructions, AsyncOperation): written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Coroutines.Wait m_Kind;
        internal int m_WaitFrame;
        internal int m_WaitFixedStep;
        internal float m_WaitUntil;
        internal object m_WaitOn;

        internal Coroutine() { }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            m_Owner?.m_Coroutines.Remove(this);
            Coroutines.s_All.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        /// <summary>
        /// The field is private and has no event wrapper, so callers cannot subscribe to it as they
        /// can to Unity's public completed event.
        /// </summary>
        Action<AsyncOperation> m_Completed;

        public virtual bool isDone => m_IsDone;

        public virtual float progress => m_Progress;

        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Marks the operation done (progress 1) and raises completed; the stand-ins call it on the main thread.</summary>
        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            m_Progress = 1f;
            var c = m_Completed;
            m_Completed = null;
            try { c?.Invoke(this); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Called once a frame while the operation is listed in Engine.s_Operations; returns true when finished.</summary>
        internal virtual bool Tick()
        {
            // The base Tick completes on its first call and ignores allowSceneActivation; in Unity
            // a scene load with that flag false stops at progress 0.9 and isDone stays false.
            Complete();
            return true;
        }

        /// <summary>Lists the operation so that it is ticked from the next frame on.</summary>
        internal void Schedule()
        {
            Engine.s_Operations.Add(this);
        }
    }

    internal static class Coroutines
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Fixed, Routine, Operation }

        internal static readonly List<Coroutine> s_All = new List<Coroutine>();
        static int s_FixedStep;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { m_Owner = owner, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            owner.m_Coroutines.Add(co);
            s_All.Add(co);
            Step(co);
            return co;
        }

        static void Finish(Coroutine co) => co.Stop();

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                co.m_WaitFrame = Engine.s_FrameIndex;
                co.m_WaitOn = null;
                switch (y)
                {
                    case null:
                        co.m_Kind = Wait.NextFrame;
                        return;
                    case WaitForSeconds w:
                        co.m_Kind = Wait.Seconds;
                        co.m_WaitUntil = Time.time + w.m_Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        co.m_Kind = Wait.EndOfFrame;
                        return;
                    case WaitForFixedUpdate _:
                        co.m_Kind = Wait.Fixed;
                        co.m_WaitFixedStep = s_FixedStep;
                        return;
                    case Coroutine c:
                        if (c.m_Done) continue;
                        co.m_Kind = Wait.Routine;
                        co.m_WaitOn = c;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        co.m_Kind = Wait.Operation;
                        co.m_WaitOn = op;
                        return;
                    case IEnumerator e:
                        co.m_Stack.Push(e);
                        continue;
                    default:
                        co.m_Kind = Wait.NextFrame;
                        return;
                }
            }
        }

        static bool Alive(Coroutine co)
        {
            if (co.m_Done) return false;
            var o = co.m_Owner;
            if (o == null || o.m_Destroyed || !o.gameObject.activeInHierarchy)
            {
                co.Stop();
                return false;
            }
            return true;
        }

        internal static void ResumeUpdate()
        {
            foreach (var co in s_All.ToArray())
            {
                if (!Alive(co)) continue;
                bool ready;
                switch (co.m_Kind)
                {
                    case Wait.NextFrame: ready = Engine.s_FrameIndex > co.m_WaitFrame; break;
                    case Wait.Seconds: ready = Engine.s_FrameIndex > co.m_WaitFrame && Time.time >= co.m_WaitUntil; break;
                    case Wait.Routine: ready = ((Coroutine)co.m_WaitOn).m_Done; break;
                    case Wait.Operation: ready = ((AsyncOperation)co.m_WaitOn).isDone; break;
                    default: ready = false; break;
                }
                if (ready) Step(co);
            }
        }

        internal static void ResumeEndOfFrame()
        {
            foreach (var co in s_All.ToArray())
                if (Alive(co) && co.m_Kind == Wait.EndOfFrame) Step(co);
        }

        internal static void ResumeFixed()
        {
            s_FixedStep++;
            foreach (var co in s_All.ToArray())
                if (Alive(co) && co.m_Kind == Wait.Fixed && co.m_WaitFixedStep < s_FixedStep) Step(co);
        }

        internal static void Reset()
        {
            foreach (var co in s_All.ToArray()) co.m_Done = true;
            s_All.Clear();
            s_FixedStep = 0;
        }
    }
}
