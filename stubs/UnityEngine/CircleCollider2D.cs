// Stand-in for Unity's CircleCollider2D: a round 2D collider.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
    }
}
