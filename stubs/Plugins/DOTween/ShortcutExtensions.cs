// Replacement for DOTween's shortcuts on Transform (scale, move, local y move) and DOKill on any target.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut reads the Transform's value when its tween starts and moves it linearly toward
    /// the end.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                Vector3 from = target.localScale;
                Vector3 to = relative ? from + Vector3.one * endValue : Vector3.one * endValue;
                return t => target.localScale = from + (to - from) * t;
            }));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                Vector3 from = target.position;
                Vector3 to = relative ? from + endValue : endValue;
                return t => target.position = from + (to - from) * t;
            }));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                float from = target.localPosition.y;
                float to = relative ? from + endValue : endValue;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, from + (to - from) * t, p.z);
                };
            }));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            // complete is ignored here; in DOTween, true completes the tweens before killing them.
            return DOTween.Kill(target);
        }
    }
}
