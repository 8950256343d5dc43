// Stand-in for DOTween (DG.Tweening): tweens, tweeners and their ease curves; written from the callers in src/.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only the eases up to OutCirc exist in this stub; DOTween's Ease also has InOutCirc, the
    /// Elastic, Back and Bounce families and the Flash forms.
    /// </summary>
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    /// <summary>A tween: time, delay, loops, ease and callbacks. Driven by TweenManager each frame.</summary>
    public abstract class Tween
    {
        public object target;
        public float timeScale = 1f;
        /// <summary>
        /// Only onUpdate and onComplete exist here; DOTween's OnStart, OnPlay, OnPause, OnRewind,
        /// OnStepComplete and OnKill callbacks have no counterpart in this stub.
        /// </summary>
        public TweenCallback onUpdate, onComplete;

        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool active = true, playing = true, started, complete;
        internal float elapsedDelay, position;
        internal int completedLoops;

        /// <summary>Captures the start values when the tween first runs.</summary>
        internal virtual void Startup() { }

        /// <summary>Sets the tweened value for the given loop at time t (0..1) inside that loop.</summary>
        internal abstract void Apply(int loopIndex, float t);

        internal void Advance(float dt)
        {
            dt *= timeScale;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            GotoPosition(position + dt);
        }

        internal void GotoPosition(float p)
        {
            if (!active) return;
            if (!started)
            {
                started = true;
                Startup();
            }
            float total = loops < 0 ? float.PositiveInfinity : duration * loops;
            if (p < 0) p = 0;
            if (p > total) p = total;
            int prevLoops = completedLoops;
            position = p;
            bool done = loops >= 0 && p >= total;
            int loopIndex;
            float t;
            if (duration <= 0)
            {
                t = 1f;
                completedLoops = done ? loops : 0;
                loopIndex = Math.Max(completedLoops - 1, 0);
            }
            else if (done)
            {
                completedLoops = loops;
                loopIndex = loops - 1;
                t = 1f;
            }
            else
            {
                completedLoops = (int)(p / duration);
                loopIndex = completedLoops;
                t = (p - completedLoops * duration) / duration;
            }
            if (completedLoops > prevLoops && loopIndex != prevLoops) Apply(prevLoops, 1f);
            Apply(loopIndex, t);
            if (!active) return;
            Call(onUpdate);
            if (done && !complete && active)
            {
                complete = true;
                Call(onComplete);
                if (autoKill) Kill();
            }
            else if (!done)
            {
                complete = false;
            }
        }

        internal void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            if (!active) return;
            active = false;
            playing = false;
        }

        internal void Complete()
        {
            if (!active || complete || loops < 0) return;
            elapsedDelay = delay;
            GotoPosition(duration * loops);
        }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try
            {
                cb();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("DOTween callback error: " + e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tweener that moves a value of type T from its start value to endValue.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        internal DOGetter<T> getter;
        internal DOSetter<T> setter;
        internal T startValue, endValue;
        internal Func<T, T, float, T> lerp;
        internal Func<T, T, T> startupEnd;
        internal bool snapping;
        internal Func<T, T> snap;

        internal override void Startup()
        {
            startValue = getter();
            if (startupEnd != null) endValue = startupEnd(startValue, endValue);
        }

        internal override void Apply(int loopIndex, float t)
        {
            float e = loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? EaseCurve.Evaluate(ease, 1f - t) : EaseCurve.Evaluate(ease, t);
            if (loopType == LoopType.Incremental) e += loopIndex;
            T v = lerp(startValue, endValue, e);
            if (snapping && snap != null) v = snap(v);
            setter(v);
        }
    }

    /// <summary>The ease curves: In, Out and InOut forms of each family.</summary>
    internal static class EaseCurve
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Unset) ease = DOTween.defaultEaseType;
            if (ease == Ease.Linear || ease == Ease.Unset) return t;
            int family = ((int)ease - 2) / 3;
            int form = ((int)ease - 2) % 3;
            switch (form)
            {
                case 0: return In(family, t);
                case 1: return 1f - In(family, 1f - t);
                default: return t < 0.5f ? In(family, t * 2f) / 2f : 1f - In(family, 2f - t * 2f) / 2f;
            }
        }

        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case 6: return 1f - (float)Math.Sqrt(Math.Max(0, 1 - t * t));
                case 7:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    const double p = 0.3, s = p / 4;
                    return (float)(-Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - s) * (2 * Math.PI) / p));
                case 8:
                    const float o = 1.70158f;
                    return t * t * ((o + 1) * t - o);
                default:
                    return 1f - OutBounce(1f - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
