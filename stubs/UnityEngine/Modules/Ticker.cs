// Stand-in for UnityEngine (the engine's per-frame work for animators and video players): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // rides the engine's per-frame operation list; each tick returns true when it is finished
    internal sealed class ModuleTicker : AsyncOperation
    {
        static ModuleTicker s_Instance;
        readonly List<Func<bool>> ticks = new List<Func<bool>>();

        internal static void Add(Func<bool> tick)
        {
            if (s_Instance == null || !Engine.s_Operations.Contains(s_Instance))
            {
                s_Instance = new ModuleTicker();
                s_Instance.Schedule();
            }
            s_Instance.ticks.Add(tick);
        }

        internal override bool Tick()
        {
            foreach (var t in ticks.ToArray())
            {
                bool done;
                try { done = t(); }
                catch (Exception e) { Debug.LogException(e); done = true; }
                if (done) ticks.Remove(t);
            }
            return false;
        }
    }
}
