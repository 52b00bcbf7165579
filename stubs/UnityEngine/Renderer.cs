// Stand-in for Unity's Renderer: the enabled flag, and material, which gives this renderer its own copy
// of the material it shares with the object it was cloned from the first time it is read.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        private Material shared;
        [System.NonSerialized] private bool ownsMaterial;

        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    shared = shared == null ? new Material() : new Material(shared);
                    ownsMaterial = true;
                }
                return shared;
            }
        }
    }
}
