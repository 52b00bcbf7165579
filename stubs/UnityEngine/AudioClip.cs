// Stand-in for Unity's AudioClip: a sound asset known by its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
