// Stand-in for DOTween (DG.Tweening): the shortcuts and settings the scripts call, eased by the
// standard formulas and advanced in the engine stand-in's frame (Host.Frame), really moving their
// targets. Not DOTween's code: written from the scripts' calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only nine eases exist here; DOTween's Ease has many more, such as InOutQuad and InSine.
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        OutCubic,
        OutQuart,
        OutCirc,
        OutBack,
        OutElastic,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// A tween takes its start value when its delay has passed, then runs over duration with its
    /// ease; with loops it runs again (Yoyo: backwards every other time; -1: endless).
    /// </summary>
    public class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled;
        internal TweenCallback onComplete;
        internal Func<Action<float>> start;
        Action<float> apply;
        float elapsed;
        int loop;

        /// <summary>Advances by dt; true when it has completed.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (apply == null)
            {
                if (elapsed < delay)
                    return false;
                elapsed -= delay;
                apply = start();
            }
            while (true)
            {
                bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
                if (elapsed < duration)
                {
                    float t = Evaluate(ease, elapsed / duration);
                    apply(backwards ? 1f - t : t);
                    return false;
                }
                apply(backwards ? 0f : 1f);
                loop++;
                if (loops >= 0 && loop >= loops)
                    return true;
                elapsed -= duration;
                if (duration <= 0f)
                    return false;
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutCubic: return 1f - MathF.Pow(1f - t, 3f);
                case Ease.OutQuart: return 1f - MathF.Pow(1f - t, 4f);
                case Ease.OutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return 1f + (s + 1f) * MathF.Pow(t - 1f, 3f) + s * MathF.Pow(t - 1f, 2f);
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                        return t;
                    return MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * (2f * MathF.PI / 3f)) + 1f;
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (t < 1f / d) return n * t * t;
                    if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
                    if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
                    return n * (t -= 2.625f / d) * t + 0.984375f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    /// <summary>
    /// Empty here; DOTween's Tweener has members of its own, such as ChangeEndValue.
    /// </summary>
    public sealed class Tweener : Tween
    {
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Called once a frame by the engine stand-in: a tween whose target is destroyed is dropped.
        /// </summary>
        internal static void Step()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                    continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(t);
                    if (t.onComplete != null)
                        t.onComplete();
                }
            }
        }

        /// <summary>
        /// Internal here and built on a start factory; DOTween's public To takes a getter, a
        /// setter, an end value and a duration.
        /// </summary>
        internal static Tweener To(object target, float duration, Func<Action<float>> start)
        {
            var t = new Tweener { target = target, duration = duration, start = start };
            tweens.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>
        /// true: the tween runs on unscaled time, so it plays while the game is paused.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = from + (Vector3.one * endValue - from) * t;
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float from = target.position.x;
                return t =>
                {
                    Vector3 p = target.position;
                    p.x = from + (endValue - from) * t;
                    target.position = p;
                };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return t => target.localPosition = from + (endValue - from) * t;
            });
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Quaternion from = target.localRotation;
                return t => target.localRotation = Quaternion.Slerp(from, endValue, t);
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return t => target.anchoredPosition = new Vector2(from + (endValue - from) * t, target.anchoredPosition.y);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float from = target.anchoredPosition.y;
                return t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, from + (endValue - from) * t);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });
        }

        /// <summary>
        /// Shakes the local position by up to strength, fading out, vibrato times a second, and
        /// puts it back where it started.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10)
        {
            // DOTween's overload also takes randomness, snapping and fadeOut; this one always
            // fades, and each offset is a random direction in the XY plane only.
            return DOTween.To(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                int step = -1;
                return t =>
                {
                    int now = (int)(t * duration * vibrato);
                    if (t >= 1f)
                        target.localPosition = from;
                    else if (now != step)
                    {
                        step = now;
                        float angle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad;
                        target.localPosition = from + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * strength * (1f - t);
                    }
                };
            }).SetEase(Ease.Linear);
        }

        /// <summary>
        /// Kills the tweens of this target; with complete, each one that ends first jumps to its end
        /// and runs its OnComplete.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tween> killed = DOTween.tweens.FindAll(t => t.target == (object)target);
            DOTween.tweens.RemoveAll(killed.Contains);
            foreach (Tween t in killed)
            {
                if (complete && t.loops >= 0 && t.Advance(float.MaxValue) && t.onComplete != null)
                    t.onComplete();
            }
            return killed.Count;
        }
    }
}
