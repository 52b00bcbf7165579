// Stand-in for Unity's AudioSource: it keeps its clip, volume, mute and loop flags and whether it plays;
// nothing is heard. One-shots are kept in order so that the host can tell what was played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        [System.NonSerialized] private bool playing;
        [System.NonSerialized] internal readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShots.Add(clip);
        }
    }
}
