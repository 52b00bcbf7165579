using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// Plays all effect sounds through the player's and the main camera's AudioSource, and keeps
    /// the sound on/off choice in PlayerPrefs under the key named by gameManager.strIsSoundOn.
    /// </summary>
    public class QAudioManager : MonoBehaviour
    {
        // Singleton
        public static QAudioManager instance = null;

        // Sounds:
        public AudioClip soundHop, soundGameOver, soundAcornPickup, soundInCircle, soundBounce, soundNewRecord;
        /// <summary>
        /// Громкость каждого звука.
        /// </summary>
        public float volumeHop = 1, volumeGameOver = 1, volumeAcornPickup = 1, volumeInCircle = 1, 
            volumeBounce = 1, volumeNewRecord = 1;
        private QGameManager gameManager;
        private AudioSource playerAudio, mainCameraAudio;

        void Awake()
        {
            // Only the first instance becomes the singleton; a later copy stays alive but is never
            // referenced through instance.
            if (instance == null)
            {
                instance = this;
            }
        }

        void Start()
        {            
            // Done in Start rather than Awake so that QGameManager.instance has been set by its
            // own Awake.
            gameManager = QGameManager.instance;
            // Получить компоненты
            playerAudio = gameManager.Player.GetComponent<AudioSource>();
            mainCameraAudio = gameManager.mainCamera.GetComponent<AudioSource>();

            // Both sources are set from the saved choice here, as SoundCtrl sets them.
            if (PlayerPrefsX.GetBool(gameManager.strIsSoundOn))
            {
                playerAudio.volume = 1;
                mainCameraAudio.volume = 1;
            }
            else
            {
                playerAudio.volume = 0;
                mainCameraAudio.volume = 0;
            }
        }

        /// <summary>
        /// Новый рекорд.
        /// </summary>
        public void NewRecord()
        {
            playerAudio.PlayOneShot(soundNewRecord, volumeNewRecord);
        }

        /// <summary>
        /// Вкл/Выкл звук.
        /// </summary>
        public void SoundCtrl()
        {
            // Toggles the saved flag and sets both sources together, so the player and camera stay
            // in step after the first toggle.
            if (PlayerPrefsX.GetBool(gameManager.strIsSoundOn))
            {
                // Выключить звук.
                PlayerPrefsX.SetBool(gameManager.strIsSoundOn, false);
                playerAudio.volume = 0;
                mainCameraAudio.volume = 0;
            }
            else
            {
                // Включить звук.
                PlayerPrefsX.SetBool(gameManager.strIsSoundOn, true);
                playerAudio.volume = 1;
                mainCameraAudio.volume = 1;
            }
        }

        /// <summary>
        /// Звук прыжка пузыря.
        /// </summary>
        public void PlayHop()
        {
            playerAudio.PlayOneShot(soundHop, volumeHop);
        }

        /// <summary>
        /// Звук падения пузыря.
        /// </summary>
        public void PlayGameOver()
        {            
            playerAudio.PlayOneShot(soundGameOver, volumeGameOver);
        }

        /// <summary>
        /// Звук попадания в круг.
        /// </summary>
        public void PlayInCircle()
        {
            playerAudio.PlayOneShot(soundInCircle, volumeInCircle);
        }

        /// <summary>
        /// Звук отскока от коллайдера камеры.
        /// </summary>
        public void PlayBounce()
        {
            // The bounce comes from the camera source, so it follows the same on/off volume as the
            // player sounds.
            mainCameraAudio.PlayOneShot(soundBounce, volumeBounce);
        }

        /// <summary>
        /// Звук собранного желудя.
        /// </summary>
        public void PlayAcornPickup()
        {
            playerAudio.PlayOneShot(soundAcornPickup, volumeAcornPickup);
        }

        /// <summary>
        /// Перезагружает AudioManager на новом уровне.
        /// Иначе крашится.
        /// </summary>
        public void ReloadPlayerAudio()
        {
            // The player object is replaced on a new level, so the cached AudioSource must be
            // fetched again before any PlayOneShot on it.
            playerAudio = gameManager.Player.GetComponent<AudioSource>();
        }
    }
}
