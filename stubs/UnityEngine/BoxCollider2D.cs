// Stand-in for Unity's BoxCollider2D: a 2D collider with a box size.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }
}
