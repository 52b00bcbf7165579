// Stand-in for Unity's Collision2D: the other side of a 2D contact, built by the host from its collider.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; private set; }
    }
}
