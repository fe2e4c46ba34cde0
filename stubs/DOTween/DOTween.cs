// Stand-in for the DOTween library (outside code, not to be had here): tweens, sequences and the
// transform shortcuts the game calls, run each frame by a hidden component on the engine
// stand-in's frame loop, with their callbacks called when they end. Called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public enum Ease { Linear, InQuart, OutQuart, OutQuad, InCirc, OutCirc, InOutCirc, OutBack, InOutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear, CatmullRom }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool playing = true, killed, nested;
        internal UnityEngine.Object target;

        /// <summary>Sets the tween to a time from its start (loops included); true once it has ended.</summary>
        internal bool Goto(float time)
        {
            elapsed = time;
            if (target != null && !target) { killed = true; return true; }
            float span = Math.Max(duration, 1e-6f);
            bool ended = loops >= 0 && time >= span * loops;
            int loop = ended ? loops - 1 : (int)(time / span);
            float t = ended ? 1f : (time - loop * span) / span;
            if (duration <= 0) t = 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            Apply(t, loop);
            return ended;
        }

        internal abstract void Apply(float t, int loop);

        internal static float Eased(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
                case Ease.OutBack: return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (t - 1) * (t - 1);
                case Ease.InOutBack:
                    const float s2 = s * 1.525f;
                    return t < 0.5f
                        ? (float)(Math.Pow(2 * t, 2) * ((s2 + 1) * 2 * t - s2)) / 2
                        : (float)(Math.Pow(2 * t - 2, 2) * ((s2 + 1) * (t * 2 - 2) + s2) + 2) / 2;
                default: return t;
            }
        }

        /// <summary>Advances a playing top-level tween by one frame; false once it is over.</summary>
        internal bool Advance(float dt)
        {
            if (killed) return false;
            if (!playing) return true;
            if (!Goto(elapsed + dt)) return true;
            if (!killed && onComplete != null) onComplete();
            return false;
        }
    }

    /// <summary>A value moved from where it stands at the tween's start to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            DOTween.Add(this);
        }

        internal override void Apply(float t, int loop) { apply(Eased(ease, t)); }

        /// <summary>A tween between a start value read when it first runs and an end value.</summary>
        internal static Tweener Make<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            bool started = false;
            T from = default(T);
            return new Tweener(target, duration, t =>
            {
                if (!started) { started = true; from = get(); }
                set(lerp(from, end, t));
            });
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline.</summary>
    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        private float lastTime = -1;
        private int lastLoop;

        internal Sequence() { ease = Ease.Linear; DOTween.Add(this); }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.nested = true;
            DOTween.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration * Math.Max(t.loops, 1));
            return this;
        }

        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        public Sequence AppendCallback(TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(duration, callback));
            return this;
        }

        internal override void Apply(float t, int loop)
        {
            float time = t * duration;
            if (loop != lastLoop) { lastTime = -1; lastLoop = loop; }
            foreach (var item in items)
                if (time >= item.Key) item.Value.Goto(time - item.Key);
            foreach (var cb in callbacks.ToArray())
                if (cb.Key > lastTime && cb.Key <= time) cb.Value();
            lastTime = time;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static Runner runner;

        /// <summary>Runs the tweens on the frame loop, as the library's own hidden component does.</summary>
        private class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in tweens.ToArray())
                    if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
            }
        }

        internal static void Add(Tween t)
        {
            if (!runner) runner = new GameObject("[DOTween]").AddComponent<Runner>();
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Tweener.Make<float>(null, () => getter(), v => setter(v), endValue, duration, ShortcutExtensions.Lerp);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static void Pause(this Tween t) { t.playing = false; }
        public static void Play(this Tween t) { t.playing = true; }
    }

    public static class ShortcutExtensions
    {
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        private static Tweener Vec(Transform tr, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return Tweener.Make(tr.gameObject, get, set, end, duration, Lerp);
        }

        public static Tweener DOScale(this Transform tr, Vector3 end, float duration)
        {
            return Vec(tr, () => tr.localScale, v => tr.localScale = v, end, duration);
        }

        public static Tweener DOMove(this Transform tr, Vector3 end, float duration)
        {
            return Vec(tr, () => tr.position, v => tr.position = v, end, duration);
        }

        public static Tweener DOMoveY(this Transform tr, float end, float duration)
        {
            return Tweener.Make(tr.gameObject, () => tr.position.y, y => tr.position = new Vector3(tr.position.x, y, tr.position.z), end, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform tr, Vector3 end, float duration, bool snapping = false)
        {
            // snapping is ignored here and the moved values are never rounded, unlike DOTween,
            // which with snapping true rounds them to whole numbers.
            return Vec(tr, () => tr.localPosition, v => tr.localPosition = v, end, duration);
        }

        public static Tweener DOLocalMoveX(this Transform tr, float end, float duration)
        {
            return Tweener.Make(tr.gameObject, () => tr.localPosition.x, x => tr.localPosition = new Vector3(x, tr.localPosition.y, tr.localPosition.z), end, duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform tr, float end, float duration)
        {
            return Tweener.Make(tr.gameObject, () => tr.localPosition.y, y => tr.localPosition = new Vector3(tr.localPosition.x, y, tr.localPosition.z), end, duration, Lerp);
        }

        /// <summary>Turns to the end angles; FastBeyond360 turns the whole way given (360 is a full turn).</summary>
        public static Tweener DORotate(this Transform tr, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            // mode is ignored: both modes lerp each Euler angle from the value read at start
            // straight to the end value, unlike DOTween, where Fast takes the shortest way round
            // and never passes 360.
            return Vec(tr, () => tr.eulerAngles, v => tr.eulerAngles = v, end, duration);
        }

        public static Tweener DOLocalRotate(this Transform tr, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Vec(tr, () => tr.localEulerAngles, v => tr.localEulerAngles = v, end, duration);
        }

        /// <summary>Moves along the waypoints; CatmullRom curves through them.</summary>
        public static Tweener DOPath(this Transform tr, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            return Tweener.Make(tr.gameObject, () => 0f, t => tr.position = PathPoint(path, t, pathType), 1f, duration, Lerp);
        }

        private static Vector3 PathPoint(Vector3[] p, float t, PathType type)
        {
            int segs = p.Length - 1;
            // Each segment gets an equal share of t whatever its length, e.g. with three segments
            // t 0.5 gives i 1 and u 0.5, halfway along the second segment; DOTween instead moves
            // at an even speed along the path's length.
            int i = Math.Min((int)(t * segs), segs - 1);
            float u = t * segs - i;
            if (type == PathType.Linear) return Lerp(p[i], p[i + 1], u);
            Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, segs)];
            return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
        }

        /// <summary>Shakes the scale by up to strength, vibrato times, and ends where it began.</summary>
        public static Tweener DOShakeScale(this Transform tr, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 start = tr.localScale;
            return Tweener.Make(tr.gameObject, () => 0f, t =>
            {
                // randomness is ignored and all three axes move together by one sine, so the shake
                // is the same on every run, unlike DOTween, which shakes in random directions.
                float k = (float)Math.Sin(t * vibrato * Math.PI) * strength * (1 - t);
                tr.localScale = start + new Vector3(k, k, k);
            }, 1f, duration, Lerp);
        }
    }
}
