// Stand-in for Unity's ParticleSystem: whether it was told to play. Nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [System.NonSerialized] private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }
    }
}
