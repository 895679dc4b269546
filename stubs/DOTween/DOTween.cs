// Stand-in for DOTween: the shortcuts, settings and DOVirtual.DelayedCall that the game's scripts call, advanced once a frame by the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>The eases the scripts use, plus OutQuad, DOTween's default.</summary>
    public enum Ease { Linear, OutQuad, InExpo, OutExpo, InBack, OutBack }

    /// <summary>A tween or a delayed call. It starts from the target's value when its delay has
    /// passed, ends exactly on the end value and calls OnComplete once; a killed tween never
    /// completes.</summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;          // null for a delayed call
        internal float duration, delay;
        double waited, elapsed;                       // double, so 30 frames of 1/60 s do reach 0.5 s
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale, started, active = true;
        internal TweenCallback onComplete;
        internal Func<Action<float>> startup;       // reads the start values; gives the setter of progress 0..1
        Action<float> apply;

        internal float Eased(float t) => t >= 1f ? 1f : Evaluate(ease, t);

        internal void Update(float dt)
        {
            if (target is not null && target == null) { active = false; return; } // destroyed: dropped silently
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay) return;
                dt = (float)(waited - delay);
            }
            if (!started) { started = true; apply = startup?.Invoke(); }
            elapsed += dt;
            if (elapsed < duration) { apply?.Invoke((float)(elapsed / duration)); return; }
            apply?.Invoke(1f);
            active = false;
            // Like DOTween's safe mode, an exception in a callback is logged, not thrown.
            try { onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        /// <summary>Robert Penner's curves, as DOTween uses them (Back overshoot 1.70158).</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return -t * (t - 2);          // OutQuad
            }
        }
    }

    public sealed class Tweener : Tween { internal Tweener() { } }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            var t = new Tweener();
            t.target = target; t.duration = duration; t.startup = startup;
            tweens.Add(t);
            return t;
        }

        /// <summary>Called by the engine once a frame. Tweens created during the tick (say by an
        /// OnComplete) first move on the next tick.</summary>
        internal static void Tick(float dt, float unscaledDt)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active) t.Update(t.ignoreTimeScale ? unscaledDt : dt);
            tweens.RemoveAll(t => !t.active);
        }

        /// <summary>Kills every tween without completing it.</summary>
        public static void KillAll()
        {
            foreach (Tween t in tweens) t.active = false;
            tweens.Clear();
        }

        internal static int Kill(object target)
        {
            int n = 0;
            foreach (Tween t in tweens)
                if (t.active && ReferenceEquals(t.target, target)) { t.active = false; n++; }
            return n;
        }
    }

    public static class DOVirtual
    {
        /// <summary>As in DOTween, the delay ignores Time.timeScale unless told otherwise.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener t = DOTween.Add(null, delay, null);
            t.onComplete = callback;
            t.ignoreTimeScale = ignoreTimeScale;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        const int X = 1, Y = 2, Z = 4, XY = 3, XYZ = 7;

        static float L(float a, float b, float e) => e == 1f ? b : a + (b - a) * e;

        /// <summary>Tweens the given axes of a vector; the other axes keep whatever value they have
        /// at each step.</summary>
        static Tweener Vec(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set,
            Vector3 end, int axes, bool snap = false)
        {
            Tweener tw = null;
            tw = DOTween.Add(target, duration, () =>
            {
                Vector3 a = get();
                return t =>
                {
                    float e = tw.Eased(t);
                    Vector3 v = get();
                    if ((axes & X) != 0) v.x = Snap(L(a.x, end.x, e), snap);
                    if ((axes & Y) != 0) v.y = Snap(L(a.y, end.y, e), snap);
                    if ((axes & Z) != 0) v.z = Snap(L(a.z, end.z, e), snap);
                    set(v);
                };
            });
            return tw;
        }

        static float Snap(float v, bool snap) => snap ? (float)Math.Round(v) : v;

        // ---- RectTransform -------------------------------------------------------------------

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Vec(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, XY, snapping);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
            => Vec(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, new Vector3(endValue, 0, 0), X);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
            => Vec(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, new Vector3(0, endValue, 0), Y);

        // ---- Transform -----------------------------------------------------------------------

        /// <summary>World position. A Vector2 end value converts with z = 0, as in Unity.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => Vec(target, duration, () => target.position, v => target.position = v, endValue, XYZ);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
            => Vec(target, duration, () => target.position, v => target.position = v, new Vector3(endValue, 0, 0), X);

        /// <summary>A Vector2 end value converts with z = 0, as in Unity.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Vec(target, duration, () => target.localScale, v => target.localScale = v, endValue, XYZ);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
            => Vec(target, duration, () => target.localScale, v => target.localScale = v, new Vector3(endValue, 0, 0), X);

        /// <summary>RotateMode.Fast: each angle turns the short way (at most 180 degrees).</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Tweener tw = null;
            tw = DOTween.Add(target, duration, () =>
            {
                Vector3 a = target.localEulerAngles;
                Vector3 c = new Vector3(Short(endValue.x - a.x), Short(endValue.y - a.y), Short(endValue.z - a.z));
                return t =>
                {
                    float e = tw.Eased(t);
                    target.localRotation = e == 1f ? Quaternion.Euler(endValue) : Quaternion.Euler(a + c * e);
                };
            });
            return tw;
        }

        static float Short(float d)
        {
            d %= 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        /// <summary>Shakes the scale around its start value, vibrato times a second, by up to
        /// strength (shrinking to nothing if fadeOut), and ends on the start value.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 s = target.localScale;
                return t =>
                {
                    float size = t >= 1f ? 0f : strength * (fadeOut ? 1f - t : 1f) * (float)Math.Sin(t * duration * vibrato * 2 * Math.PI);
                    target.localScale = s + Vector3.one * size;
                };
            });
        }

        /// <summary>Kills every tween on this target; none of them completes.</summary>
        public static int DOKill(this Component target) => DOTween.Kill(target);
    }
}
