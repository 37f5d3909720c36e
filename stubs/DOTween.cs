// Stand-in for DOTween (DG.Tweening): a small working tween engine. Tweens advance every frame,
// take their start value on their first update, Restart replays from it, Complete jumps to the
// end and fires OnComplete, auto-kill is on unless turned off, DOKill drops a target's tweens.
// Every ease runs linear.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear exists here, while DOTween has many ease types.
    /// </summary>
    public enum Ease
    {
        Linear
    }

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        public TweenCallback onComplete;
        internal bool autoKill = true;
        internal readonly object target;
        readonly float duration;
        readonly Func<Action<float>> setup;
        Action<float> apply;
        float elapsed;
        bool playing = true;

        internal Tween(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            running.Add(this);
        }

        internal static void StepAll(float deltaTime)
        {
            foreach (Tween tween in running.ToArray())
            {
                if (tween.playing && running.Contains(tween))
                {
                    tween.Step(deltaTime);
                }
            }
        }

        void Step(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                Finish();
                return;
            }
            Apply(elapsed / duration);
        }

        void Apply(float t)
        {
            if (apply == null)
            {
                apply = setup();
            }
            apply(t);
        }

        void Finish()
        {
            elapsed = duration;
            Apply(1f);
            playing = false;
            if (autoKill)
            {
                running.Remove(this);
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public void Restart()
        {
            if (!running.Contains(this))
            {
                return;
            }
            elapsed = 0f;
            playing = true;
            if (apply != null)
            {
                apply(0f);
            }
        }

        public void Complete()
        {
            if (running.Contains(this) && elapsed < duration)
            {
                Finish();
            }
        }

        public void Pause()
        {
            playing = false;
        }

        public bool IsPlaying()
        {
            return playing && running.Contains(this);
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(object target, float duration, Func<Action<float>> setup) : base(target, duration, setup)
        {
        }
    }

    /// <summary>
    /// DOTween's Sequence groups other tweens. Here it is a single tween that drives its own
    /// update.
    /// </summary>
    public sealed class Sequence : Tween
    {
        internal Sequence(object target, float duration, Func<Action<float>> setup) : base(target, duration, setup)
        {
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T SetAutoKill<T>(this T tween, bool autoKillOnCompletion) where T : Tween
        {
            tween.autoKill = autoKillOnCompletion;
            return tween;
        }

        /// <summary>
        /// The ease is ignored, so every tween runs linear. DOTween applies the chosen ease and
        /// defaults to OutQuad.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = getter();
                return t => setter(Vector3.LerpUnclamped(start, end, t));
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        /// <summary>LocalAxisAdd turns by the given angles from where the object stands.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                return new Tweener(target, duration, () =>
                {
                    Vector3 start = target.localEulerAngles;
                    return t => target.localEulerAngles = start + endValue * t;
                });
            }
            return To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        /// <summary>Moves to the end while rising by the jump power on the way.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return new Sequence(target, duration, () =>
            {
                Vector3 start = target.position;
                return t => target.position = Vector3.LerpUnclamped(start, endValue, t) + new Vector3(0f, jumpPower * (float)Math.Abs(Math.Sin(Math.PI * numJumps * t)), 0f);
            });
        }

        /// <summary>Kills the target's tweens where they stand; their OnComplete does not fire.</summary>
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill also takes an optional complete argument that finishes the tweens
            // first; this one has none.
            return Tween.running.RemoveAll(tween => tween.target == target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, start + (endValue - start) * t);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = Color.LerpUnclamped(start, endValue, t);
            });
        }
    }
}
