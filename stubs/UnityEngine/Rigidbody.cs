// Stand-in for Unity's Rigidbody: it keeps its velocity and kinematic flag; nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }
}
