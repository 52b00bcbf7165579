/*
 * Keeps one audio object alive across scene loads: the first instance is stored statically and
 * persists, later duplicates destroy themselves, and Start loops the background clip.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource source;
    public AudioClip bgClip;
    public AudioClip[] effectClip;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        source.clip = bgClip;
        source.Play();
        source.loop = true;
    }
}
