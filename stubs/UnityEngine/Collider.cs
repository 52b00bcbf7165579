// Stand-in for Unity's Collider: a 3D collider that can be switched off. Raycasts test its box.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Vector3 BoxSize
        {
            get { return Vector3.one; }
        }
    }
}
