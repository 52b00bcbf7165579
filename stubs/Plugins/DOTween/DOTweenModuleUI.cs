// Replacement for DOTween's UI module: an Image's alpha fade.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Builds a tween that changes only the alpha of the Image's colour.
    /// </summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, relative =>
            {
                float from = target.color.a;
                float to = relative ? from + endValue : endValue;
                return t =>
                {
                    Color c = target.color;
                    target.color = new Color(c.r, c.g, c.b, from + (to - from) * t);
                };
            }));
        }
    }
}
