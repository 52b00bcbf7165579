// Stand-in for Unity's SpriteRenderer: its sprite, colour and sorting order.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }
}
