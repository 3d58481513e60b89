// Stand-in for the tween library (DG.Tweening). Tweens advance by the engine's game time each
// frame, read their start value when they start playing, ease towards the end value, and call
// OnComplete once when their last leg ends. Only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear, InExpo, OutExpo }

    public enum LoopType { Yoyo }

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal bool killed;

        internal abstract bool Gone { get; }

        /// <summary>Plays dt more seconds; returns the time left over once finished, else -1.</summary>
        internal abstract float Advance(float dt);

        internal void Complete()
        {
            killed = true;
            try { onComplete?.Invoke(); }
            catch (Exception e) { Engine.Report(e); }
        }
    }

    public class Tweener : Tween
    {
        readonly Object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        bool started;
        Action<float> apply;
        float elapsed;

        internal Tweener(Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override bool Gone => target.IsDestroyed;

        internal override float Advance(float dt)
        {
            if (!started)
            {
                started = true;
                apply = begin();
            }
            elapsed += dt;
            int legs = loops == 0 ? 1 : loops;
            if (duration <= 0f || (legs > 0 && elapsed >= duration * legs))
            {
                apply(Eased(legs > 0 && legs % 2 == 0 ? 0f : 1f));
                return duration <= 0f ? elapsed : elapsed - duration * legs;
            }
            int leg = (int)(elapsed / duration);
            float progress = elapsed / duration - leg;
            // Yoyo: every other leg plays backwards.
            apply(Eased(leg % 2 == 1 ? 1f - progress : progress));
            return -1f;
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                default: return -t * (t - 2f);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        internal float interval;
        int current;

        internal override bool Gone => items.Any(i => i.Gone);

        /// <summary>
        /// The sequence plays once: its own ease and loops are not used here, unlike DOTween, where
        /// they apply to the whole sequence.
        /// </summary>
        internal override float Advance(float dt)
        {
            float wait = Math.Min(dt, interval);
            interval -= wait;
            dt -= wait;
            if (interval > 0f) return -1f;
            while (current < items.Count)
            {
                float left = items[current].Advance(dt);
                if (left < 0f) return -1f;
                items[current].Complete();
                dt = left;
                current++;
            }
            return dt;
        }
    }

    public static class DOTween
    {
        static List<Tween> playing = new List<Tween>();

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T tween) where T : Tween
        {
            playing.Add(tween);
            return tween;
        }

        internal static void Stop(Tween tween) => playing.Remove(tween);

        /// <summary>Called by the engine once a frame with the frame's game time.</summary>
        internal static void Step(float dt)
        {
            foreach (var tween in playing.ToList())
            {
                if (tween.killed || tween.Gone)
                {
                    tween.killed = true;
                    playing.Remove(tween);
                    continue;
                }
                if (tween.Advance(dt) >= 0f)
                {
                    playing.Remove(tween);
                    tween.Complete();
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>n legs, each reversing the last; -1 plays until killed.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Stop(t);
            s.items.Add(t);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            s.interval += interval;
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Safe on a null tween; with complete the tween jumps to its end first.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            DOTween.Stop(t);
            if (complete && t.loops >= 0 && t.Advance(float.MaxValue) >= 0f) t.Complete();
            t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Tween(Object target, float duration, Func<Action<float>> begin) =>
            DOTween.Play(new Tweener(target, duration, begin));

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Tween(t, duration, () => { var from = t.localScale; return f => t.localScale = Vector3.Lerp(from, endValue, f); });

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            Tween(t, duration, () =>
            {
                float from = t.localScale.x;
                return f => t.localScale = new Vector3(from + (endValue - from) * f, t.localScale.y, t.localScale.z);
            });

        /// <summary>
        /// The snapping argument is ignored here. In DOTween, true rounds the tweened values to
        /// whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Tween(t, duration, () => { var from = t.position; return f => t.position = Vector3.Lerp(from, endValue, f); });

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Tween(t, duration, () =>
            {
                float from = t.position.y;
                return f => t.position = new Vector3(t.position.x, from + (endValue - from) * f, t.position.z);
            });

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Tween(t, duration, () => { var from = t.localPosition; return f => t.localPosition = Vector3.Lerp(from, endValue, f); });

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Tween(t, duration, () =>
            {
                float from = t.localPosition.x;
                return f => t.localPosition = new Vector3(from + (endValue - from) * f, t.localPosition.y, t.localPosition.z);
            });

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Tween(t, duration, () =>
            {
                float from = t.localPosition.y;
                return f => t.localPosition = new Vector3(t.localPosition.x, from + (endValue - from) * f, t.localPosition.z);
            });

        /// <summary>Turns each axis the short way round to the end angles.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            Tween(t, duration, () =>
            {
                var from = t.eulerAngles;
                var by = new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
                return f => t.eulerAngles = from + by * f;
            });

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) =>
            Tween(t, duration, () =>
            {
                var from = t.localEulerAngles;
                var by = new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
                return f => t.localEulerAngles = from + by * f;
            });

        /// <summary>Jitters the scale around its start value, vibrato times, and ends on it.</summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut) =>
            Tween(t, duration, () => { var from = t.localScale; return f => t.localScale = from + Shake(f, strength, vibrato, fadeOut); })
                .SetEase(Ease.Linear);

        /// <summary>Jitters the camera around its start position, vibrato times, and ends on it.</summary>
        public static Tweener DOShakePosition(this Camera camera, float duration, float strength, int vibrato, float randomness) =>
            Tween(camera, duration, () =>
            {
                var t = camera.transform;
                var from = t.position;
                return f => t.position = from + Shake(f, strength, vibrato, true);
            }).SetEase(Ease.Linear);

        /// <summary>
        /// The jitter is a fixed circle of sine and cosine offsets in x and y. The randomness
        /// argument is ignored, unlike DOTween, where it varies the shake direction.
        /// </summary>
        static Vector3 Shake(float progress, float strength, int vibrato, bool fadeOut)
        {
            if (progress >= 1f) return Vector3.zero;
            float size = strength * (fadeOut ? 1f - progress : 1f);
            double phase = progress * Math.Max(1, vibrato) * 2 * Math.PI;
            return new Vector3((float)Math.Sin(phase) * size, (float)Math.Cos(phase) * size, 0f);
        }

        public static Tweener DOFade(this Image image, float endValue, float duration) =>
            Tween(image, duration, () =>
            {
                float from = image.color.a;
                return f =>
                {
                    var c = image.color;
                    image.color = new Color(c.r, c.g, c.b, from + (endValue - from) * f);
                };
            });
    }
}
