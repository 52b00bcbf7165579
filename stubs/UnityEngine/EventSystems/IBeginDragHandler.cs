// Stand-in for Unity's IBeginDragHandler: a drag starts on this object.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
