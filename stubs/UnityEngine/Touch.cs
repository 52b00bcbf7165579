// Stand-in for Unity's Touch: one finger on the screen in this frame.
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
    }
}
