// Replacement for DOTween's DOGetter: reads the value a generic tween starts from.
namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
}
