// Stand-in for Unity's RaycastHit: what Physics.Raycast hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public Vector3 point { get; internal set; }

        public float distance { get; internal set; }
    }
}
