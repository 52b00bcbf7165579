// Stand-in for Unity's Time: the frame's scaled delta, the scaled time so far, and the time scale.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }
    }
}
