// Stand-in for Unity's RaycastHit: what Physics.Raycast hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }
}
