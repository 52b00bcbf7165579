// Stand-in for Unity's KeyCode: the keys the scripts read.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        D = 100
    }
}
