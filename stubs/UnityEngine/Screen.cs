// Stand-in for Unity's Screen: the size in pixels that the screen-to-world mapping uses.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 1080;

        public static int height { get; } = 1920;
    }
}
