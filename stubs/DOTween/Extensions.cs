// Stand-in for DOTween (TweenSettingsExtensions, TweenExtensions, the DO* shortcuts on engine components); written from the callers in src/.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Unlike DOTween, whose setters return a null or killed tween unchanged, these setters
        /// write to any tween they are given, so a null tween throws here.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : (loops < 0 ? -1 : loops);
            t.loopType = loopType;
            return t;
        }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { t?.Kill(complete); }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.active) t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active) t.playing = true; return t; }
    }

    /// <summary>The DO* shortcuts: each tweens one value of the component and has it as target.</summary>
    public static class ShortcutExtensions
    {
        static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration, bool snapping)
        {
            var t = (TweenerCore<float>)DOTween.To(get, set, end, duration);
            t.target = target;
            t.snapping = snapping;
            return t;
        }

        static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping)
        {
            var t = (TweenerCore<Vector3>)DOTween.To(get, set, end, duration);
            t.target = target;
            t.snapping = snapping;
            return t;
        }

        /// <summary>
        /// WorldAxisAdd and LocalAxisAdd both add endValue to the start Euler angles component by
        /// component in this stub, while DOTween turns the transform by that amount around the
        /// world or local axes respectively.
        /// </summary>
        static Tweener Rotation(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, RotateMode mode)
        {
            var t = (TweenerCore<Vector3>)DOTween.To(get, set, end, duration);
            t.target = target;
            // Fast: each angle turns the short way round; the other modes turn by the full amount given.
            if (mode == RotateMode.Fast)
                t.startupEnd = (s, e) => new Vector3(s.x + DeltaAngle(s.x, e.x), s.y + DeltaAngle(s.y, e.y), s.z + DeltaAngle(s.z, e.z));
            else if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
                t.startupEnd = (s, e) => new Vector3(s.x + e.x, s.y + e.y, s.z + e.z);
            return t;
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, v => { var p = target.position; p.y = v; target.position = p; }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, v => { var p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.z, v => { var p = target.localPosition; p.z = v; target.localPosition = p; }, endValue, duration, snapping);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            var t = (TweenerCore<Vector2>)DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
            t.target = target;
            t.snapping = snapping;
            return t;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, v => { var c = target.color; c.a = v; target.color = c; }, endValue, duration, false);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, v => target.alpha = v, endValue, duration, false);
        }

        /// <summary>Kills the tweens that have this component as target.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.Pause(target);
        }
    }
}
