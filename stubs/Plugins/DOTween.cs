// Stand-in for DOTween (DG.Tweening): tweens run on the simulated clock from a hidden "[DOTween]" runner; a tween
// reaches its end value after delay + duration, then runs OnComplete. A tween whose target was destroyed is killed.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only six of DOTween's eases exist here.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutCubic, OutBack, OutBounce }

    public abstract class Tween
    {
        internal float delay, duration, elapsed;
        internal Ease ease = Ease.OutQuad;          // DOTween's default ease
        internal float overshoot = 1.70158f;
        internal TweenCallback onComplete;
        internal bool isComplete, isSequenced;

        public bool IsComplete() { return isComplete; }

        internal float FullDuration { get { return delay + duration; } }

        // Places the tween at `time` seconds from its own start (delay included); completes it at the end.
        internal void Goto(float time)
        {
            if (isComplete) return;
            if (time < delay) return;
            float t = duration <= 0 ? 1f : Mathf.Clamp01((time - delay) / duration);
            Apply(t, time - delay);
            if (time >= FullDuration)
            {
                isComplete = true;
                if (onComplete != null) onComplete();
            }
        }

        internal abstract void Apply(float normalized, float localTime);
        internal abstract bool TargetLost();

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
                case Ease.OutBack:
                    float u = t - 1f;
                    return 1f + (overshoot + 1f) * u * u * u + overshoot * u * u;
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (t < 1f / d) return n * t * t;
                    if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
                    if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
                    t -= 2.625f / d; return n * t * t + 0.984375f;
            }
            return t;
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void MakeFrom();
    }

    public class Sequence : Tween
    {
        internal readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        internal float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float start, Tween t)
        {
            DOTween.Runner.Remove(t);
            t.isSequenced = true;
            items.Add(new KeyValuePair<float, Tween>(start, t));
            lastStart = start;
            duration = Math.Max(duration, start + t.FullDuration);
        }

        /// <summary>
        /// The sequence's own ease is never applied, because the children get the unwarped local
        /// time. DOTween's SetEase on a sequence warps its whole timeline.
        /// </summary>
        internal override void Apply(float normalized, float localTime)
        {
            foreach (var item in items.ToArray())
                if (localTime >= item.Key) item.Value.Goto(localTime - item.Key);
        }

        internal override bool TargetLost()
        {
            foreach (var item in items) if (item.Value.TargetLost()) return true;
            return false;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var s = new Sequence();
            Runner.Add(s);
            return s;
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return TweenerCore<Color>.Make(null, getter, setter, c => new Color(c.r, c.g, c.b, endValue), duration,
                (a, b, t) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * t));
        }

        static DOTweenComponent runner;
        internal static DOTweenComponent Runner
        {
            get
            {
                if (runner == null)
                {
                    var go = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<DOTweenComponent>();
                }
                return runner;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.lastStart, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenerCore<Vector3>.Make(target, () => target.localPosition, v => target.localPosition = v,
                _ => endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenerCore<Vector3>.Make(target, () => target.eulerAngles, v => target.eulerAngles = v,
                _ => endValue, duration, (a, b, t) => new Vector3(
                    a.x + ShortestDelta(a.x, b.x) * t, a.y + ShortestDelta(a.y, b.y) * t, a.z + ShortestDelta(a.z, b.z) * t));
        }

        // Shakes the scale by `punch`, `vibrato` times with decaying strength, and ends at the starting scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // The elasticity argument is ignored here, and the shake is a sine that fades linearly
            // to the start scale. DOTween's punch uses elasticity to set how far it swings back
            // past the start.
            var tw = TweenerCore<Vector3>.Make(target, () => target.localScale, v => target.localScale = v,
                s => s, duration, (a, b, t) => t >= 1f ? a : a + punch * ((float)Math.Sin(t * Math.PI * vibrato) * (1f - t)));
            tw.ease = Ease.Linear;
            return tw;
        }

        static float ShortestDelta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // One value tweened through a getter/setter. The start is read when the tween starts (after its delay);
    // From() instead jumps to the given value at once and tweens back to the current one.
    public class TweenerCore<T> : Tweener
    {
        UnityEngine.Object target;
        DOGetter<T> getter;
        DOSetter<T> setter;
        Func<T, T> endFromStart;
        Func<T, T, float, T> lerp;
        T start, end;
        bool started;

        internal static TweenerCore<T> Make(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter,
            Func<T, T> endFromStart, float duration, Func<T, T, float, T> lerp)
        {
            var t = new TweenerCore<T> { target = target, getter = getter, setter = setter, endFromStart = endFromStart, lerp = lerp };
            t.duration = duration;
            DOTween.Runner.Add(t);
            return t;
        }

        internal override void MakeFrom()
        {
            end = getter();
            start = endFromStart(end);
            started = true;
            setter(start);
        }

        internal override void Apply(float normalized, float localTime)
        {
            if (!started)
            {
                start = getter();
                end = endFromStart(start);
                started = true;
            }
            setter(lerp(start, end, Eased(normalized)));
        }

        internal override bool TargetLost()
        {
            return !ReferenceEquals(target, null) && target == null;
        }
    }

    // The hidden object that updates every playing tween each frame on the simulated clock.
    public class DOTweenComponent : MonoBehaviour
    {
        readonly List<Tween> tweens = new List<Tween>();

        internal void Add(Tween t) { tweens.Add(t); }
        internal void Remove(Tween t) { tweens.Remove(t); }

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                if (t.TargetLost()) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                try
                {
                    t.Goto(t.elapsed);
                }
                catch (Exception e)
                {
                    // DOTween's safe mode: a failing tween is killed and reported, the rest go on.
                    t.isComplete = true;
                    Debug.LogWarning("DOTween: a tween was killed after an error: " + e);
                }
                if (t.isComplete) tweens.Remove(t);
            }
        }
    }
}
