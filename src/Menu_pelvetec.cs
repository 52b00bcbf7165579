/*
 * Runs a menu's sound toggle, start and back buttons and the quit panel that Escape opens. The
 * "sound" preference holds 0 for on and 1 for muted. AudioSystem applies it to the AudioManager
 * singleton's source and to the button sprite, so an AudioManager must already exist when Start
 * runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu_pelvetec : MonoBehaviour
{
    public Image soundButton;
    public Sprite soundOn;
    public Sprite soundOff;
    public GameObject QuitPanel;

    private void Start()
    {
        AudioSystem();
    }
    public void StartGame()
    {
       
        SceneManager.LoadScene("PelvetecDongTwoGame");
    }

    public void AudioSystem()
    {
        // Any stored value other than 0 or 1 changes nothing.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            AudioManager.instance.source.mute = false;
            soundButton.sprite = soundOn;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioManager.instance.source.mute = true;
            soundButton.sprite = soundOff;
        }
    }
    /// <summary>
    /// Flips the stored value and applies it directly; the closing AudioSystem call then applies
    /// the same state again.
    /// </summary>
    public void SetAudio()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            AudioManager.instance.source.mute = true;
            soundButton.sprite = soundOff;
        }
        else if (PlayerPrefs.GetInt("sound") == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            AudioManager.instance.source.mute = false;
            soundButton.sprite = soundOn;
        }
        AudioSystem();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("++++++++++++++");
            QuitPanel.SetActive(true);
        }
    }

    public void OnBackMainBtnClick()
    {
        // Removes the object named Audio_Ads before returning to Main.
        Destroy(GameObject.Find("Audio_Ads"));

        SceneManager.LoadScene("Main");
    }


}
