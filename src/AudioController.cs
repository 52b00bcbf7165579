/*
 * Keeps one persistent audio object that plays sound effects and music for several mini-games.
 * Start keeps the first instance across scene loads, destroys later copies, and in the start scene
 * loads the isSound preference. Update, only in the start and home scenes, sets the camera source,
 * this object's own source and every child source fully up or fully down by the global sound flag.
 * The play methods either layer one-shot clips on the shared source, play dedicated sources (most
 * gated by isSound), or load a clip onto the Main Camera source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Static handle to the surviving instance, assigned in Start.
    /// </summary>
    public static AudioController instance;
    private AudioSource audioSource;
    public AudioClip BackgroundMusic;

    [Header("Game1:")]
    public AudioClip[] ComboClip;
    public AudioClip[] ClickBoxClip;
    public AudioClip StartClip;
    public AudioClip IconClip;
    public AudioClip FailClip;
    public float timer;

    [Header("Game2:")]
    public AudioClip btnSfx;
    public AudioClip timeSfx;
    public AudioSource inGamePlaySound;
    public AudioSource collectableSound;
    public AudioSource footStepLeftSound;
    public AudioSource footStepRightSound;
    public AudioSource lineIncreaseSound;
    public AudioSource playerfall;
    public AudioSource midPointSound;

    [Header("Game4:")]
    public AudioClip bgm4;
    public AudioClip[] _Sound;

    [Header("Game5:")]
    public AudioSource dropSound;
    public AudioSource wrongDropSound;

    [Header("Game3:")]
    public bool isSound = true;

    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else {
            // Destroy only takes effect at the end of the frame, so a duplicate still runs the
            // rest of Start until the guard below returns.
            Destroy(this.gameObject);
        }

        audioSource = GetComponent<AudioSource>();

        // A later copy, destroyed above, leaves the kept sound choice as it is.
        if (instance != this) return;

        GlobalValue.AllSoundPlay = true;

        // Start runs once for the kept instance, so the preference is read only if the scene it
        // first starts in is the start scene; a missing key counts as 1, sound on.
        if (SceneManager.GetActiveScene().name == "3.Start")
        {
            if (PlayerPrefs.GetInt("IsSound", 1) == 1)
            {
                isSound = true;
            }
            else
            {
                isSound = false;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Outside these two scenes the volumes of this object's sources stay as last set here.
        if (SceneManager.GetActiveScene().name == "3.Start"
            ||SceneManager.GetActiveScene().name == "1.Home")
        {
            if (GlobalValue.AllSoundPlay)
            {
                if (GameObject.Find("Main Camera").GetComponent<AudioSource>() != null)//部分游戏没有
                {
                    GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 1;
                }
                audioSource.volume = 1;
                // Every child is expected to carry an AudioSource, as the result is used without a
                // check.
                for (int i = 0; i < gameObject.transform.childCount; i++)
                {
                    gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 1;
                }

                // Only in the home scene: a still-playing in-game loop is stopped, though
                // StopBirdSound does so only while isSound is true.
                if (SceneManager.GetActiveScene().name != "3.Start" && inGamePlaySound.isPlaying)
                {
                    StopBirdSound();
                }

            }
            else
            {
                if (GameObject.Find("Main Camera").GetComponent<AudioSource>() != null)//部分游戏没有
                {
                    GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 0;
                }
                audioSource.volume = 0;
                for (int i = 0; i < gameObject.transform.childCount; i++)
                {
                    gameObject.transform.GetChild(i).GetComponent<AudioSource>().volume = 0;
                }
            }
        }
    }

    public void PlayBgm()
    {
        // Replaces whatever clip the camera source holds and restarts it from the beginning.
        AudioSource _as = GameObject.Find("Main Camera").GetComponent<AudioSource>();
        _as.clip = BackgroundMusic;
        _as.Play();
    }
    public void PlayCombo(int i)
    {
        // i must be a valid index into ComboClip.
        audioSource.PlayOneShot(ComboClip[i]);
    }
    public void PlayIcon()
    {
        audioSource.PlayOneShot(IconClip);
    }


    public void PlayStart()
    {
        audioSource.PlayOneShot(StartClip);
    }

    public void PlayFail()
    {
        audioSource.PlayOneShot(FailClip);
    }

    public void StopTimerSound()
    {
        // Also clears the clip, so the shared source has nothing assigned for a later Play.
        audioSource.Stop();
        audioSource.clip = null;
    }

    public void PlaybtnSfx()
    {
        audioSource.PlayOneShot(btnSfx);
    }

    public void PlayBirdSound()
    {
        if (isSound)
        {
            inGamePlaySound.Play();
        }
    }

    public void StopBirdSound()
    {
        if (isSound)
        {
            inGamePlaySound.Stop();
        }
    }

    public void PlayCollectionSound()
    {
        if (isSound)
        {
            collectableSound.Play();
        }
    }

    public void PlayLineIncreaseSound()
    {
        if (isSound)
        {
            lineIncreaseSound.Play();
        }
    }

    /// <summary>
    /// Unlike StopBirdSound, this stops regardless of isSound.
    /// </summary>
    public void StopInGamePlaySound()
    {
        inGamePlaySound.Stop();
    }

    public void StopLineIncreaseSound()
    {
        lineIncreaseSound.Stop();
    }

    public void PlayPlayerFallDown()
    {
        if (isSound)
        {
            playerfall.Play();
        }
    }

    public void PlayMidPointSound()
    {
        if (isSound)
        {
            midPointSound.Play();
        }
    }

    public void PlayBgm4()
    {
        AudioSource _as = GameObject.Find("Main Camera").GetComponent<AudioSource>();
        _as.clip = bgm4;
        _as.Play();
    }

}
