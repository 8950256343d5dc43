// Stand-in for DOTween (DG.Tweening.DOTween and its update loop): tweens advance on the engine's frames; written from the callers in src/.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static float timeScale = 1f;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, v => (float)Math.Round(v));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return TweenManager.Make(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), null);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return TweenManager.Make(getter, setter, endValue, duration, TweenManager.Lerp, TweenManager.Round);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenManager.Make(getter, setter, endValue, duration, TweenManager.Lerp, TweenManager.Round);
        }

        /// <summary>Kills the tweens whose target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId))
            {
                t.Kill(complete);
                n++;
            }
            return n;
        }

        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (var t in TweenManager.Matching(targetOrId))
            {
                if (t.playing) n++;
                t.playing = false;
            }
            return n;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The list of running tweens; advanced by DOTweenComponent on each frame.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            if (driver == null)
            {
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T> snap)
        {
            var t = new TweenerCore<T> { getter = getter, setter = setter, endValue = endValue, duration = duration, lerp = lerp, snap = snap };
            Add(t);
            return t;
        }

        internal static List<Tween> Matching(object targetOrId)
        {
            var found = new List<Tween>();
            if (targetOrId == null) return found;
            foreach (var t in tweens)
            {
                // This stub compares only the tween's target. DOTween's Kill and Pause also match
                // a tween whose id equals targetOrId.
                if (t.active && Equals(t.target, targetOrId)) found.Add(t);
            }
            return found;
        }

        internal static void Update(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !t.playing) continue;
                // A tween whose target object was destroyed is dropped without callbacks.
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.active = false;
                    continue;
                }
                t.Advance(deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        internal static Vector2 Round(Vector2 v)
        {
            return new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y));
        }

        internal static Vector3 Round(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }
    }

    /// <summary>Hidden driver on a DontDestroyOnLoad object: advances all tweens each frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime * DOTween.timeScale);
        }
    }
}
