// Stand-in for Unity's Rigidbody2D: it keeps its velocity, kinematic flag and gravity scale; AddForce adds
// to the velocity. Nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force)
        {
            velocity += force;
        }
    }
}
