// Stand-in for Unity's IDragHandler: the pointer moves during a drag.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
