// Replacement for DOTween's Ease: the eases the scripts call, and OutQuad, DOTween's default.
namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InQuad,
        OutExpo,
        InBack,
        OutBack
    }
}
