// Stand-in for Unity's UI Graphic: the colour of a UI element. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
