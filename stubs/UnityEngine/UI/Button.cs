// Stand-in for Unity's UI Button: its click event, which the host invokes for a click.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        [System.NonSerialized] private Events.UnityEvent clicked = new Events.UnityEvent();

        public Events.UnityEvent onClick
        {
            get { return clicked; }
        }
    }
}
