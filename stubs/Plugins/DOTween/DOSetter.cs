// Replacement for DOTween's DOSetter: writes each value of a generic tween.
namespace DG.Tweening
{
    public delegate void DOSetter<in T>(T value);
}
