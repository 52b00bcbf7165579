// Stand-in for Unity's BoxCollider: a 3D collider with a box size.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 BoxSize
        {
            get { return size; }
        }
    }
}
