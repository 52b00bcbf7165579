// Stand-in for Unity's LineRenderer: its points, start width and start colour.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };
        public float startWidth = 1f;
        public Color startColor = Color.white;

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }
}
