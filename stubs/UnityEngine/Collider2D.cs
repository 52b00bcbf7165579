// Stand-in for Unity's Collider2D: a 2D collider that can be switched off.
namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool enabled = true;
    }
}
