// Replacement for DOTween's Tweener: one value moved from its start to its end over scaled time. The
// start value is read when the tween starts, after its delay; SetRelative makes the end an offset from it.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Advance adds each frame's time and waits out the delay. It then calls the starter once to
    /// fix the start value and applies the eased fraction. At 1 it marks itself killed and runs
    /// OnComplete. A killed tween, or one whose target was destroyed, ends silently.
    /// </summary>
    public class Tweener
    {
        private const float BackOvershoot = 1.70158f;
        internal readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Func<bool, Action<float>> starter;
        private Action<float> apply;
        private TweenCallback onComplete;
        private Ease ease = Ease.OutQuad;
        private float delay;
        private float elapsed;
        private bool relative;
        internal bool killed;

        internal Tweener(UnityEngine.Object target, float duration, Func<bool, Action<float>> starter)
        {
            this.target = target;
            this.duration = duration;
            this.starter = starter;
        }

        public Tweener SetRelative()
        {
            relative = true;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal bool Advance(float deltaTime)
        {
            if (killed || (!ReferenceEquals(target, null) && target == null))
            {
                return true;
            }
            elapsed += deltaTime;
            if (elapsed < delay)
            {
                return false;
            }
            if (apply == null)
            {
                apply = starter(relative);
            }
            float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
            apply(Evaluate(t));
            if (t < 1f)
            {
                return false;
            }
            killed = true;
            if (onComplete != null)
            {
                onComplete();
            }
            return true;
        }

        private float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InBack:
                    return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
