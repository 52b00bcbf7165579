// Stand-in for Unity's UI Text: a label's string and colour.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = string.Empty;
    }
}
