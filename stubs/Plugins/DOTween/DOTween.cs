// Replacement for DOTween's DOTween: the running tweens, advanced every frame on scaled time by a hidden
// updater object, and DOTween.To for a value reached through a getter and a setter.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// All tweens share one list. Add creates the updater object when none exists, and Step
    /// advances a snapshot of that list. Any tween that finishes or throws is removed, and a throw
    /// is logged.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static DOTweenComponent updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(null, duration, relative =>
            {
                float from = getter();
                float to = relative ? from + endValue : endValue;
                return t => setter(from + (to - from) * t);
            }));
        }

        internal static Tweener Add(Tweener tween)
        {
            if (updater == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(UnityEngine.Object target)
        {
            int count = 0;
            foreach (Tweener tween in tweens)
            {
                if (ReferenceEquals(tween.target, target) && !tween.killed)
                {
                    tween.killed = true;
                    count++;
                }
            }
            return count;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                bool finished;
                try
                {
                    finished = tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                    finished = true;
                }
                if (finished)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
