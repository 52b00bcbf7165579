/*
 * Runs the menu and game-over buttons and keeps audio in line with saved settings. Button handlers
 * only flip PlayerPrefs flags or counters. Update reads them back every frame, mutes or unmutes
 * the camera's music source and the water object's sound source, and swaps the button sprites.
 * Start sets the reward-video objects and the price and title text, and signs the local user in
 * for leaderboards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UI : MonoBehaviour
{
    public Sprite[] soundSprites;
    public Sprite[] musicSprites;
    public Button soundBtn;
    public Button musicBtn;
    public GameObject command;
    public GameObject video;
    public GameObject GameOverVideoIsReward;
    public GameObject MenuVideoIsReward;

    public Service_pelvetec service;
    // Start is called before the first frame update
    void Start()
    {

        // Both reward-video objects are shown only when VideoAppear is exactly 1.
        if (GlobalValue.VideoAppear == 1)
        {
            GameOverVideoIsReward.SetActive(true);
            MenuVideoIsReward.SetActive(true);
        }
        else
        {
            GameOverVideoIsReward.SetActive(false);
            MenuVideoIsReward.SetActive(false);
        }
        GameObject.Find("characterPrice").GetComponent<Text>().text = gameManager.characterPrice.ToString();
        GameObject.Find("logoText").GetComponent<Text>().text = gameManager.gameName;
        Social.localUser.Authenticate((bool success) =>
        {
        });
    }
    // Update is called once per frame
    void Update()
    {
        // retry adds one per restart; once the count reaches showAdAfterDeathTimes (5), this sets
        // it back to 0 on the next frame.
        if (PlayerPrefs.GetInt("showAd") >= gameManager.showAdAfterDeathTimes)
        {
            PlayerPrefs.SetInt("showAd", 0);
            PlayerPrefs.Save();
        }

        // 0 means unmuted, and it is also what GetInt returns for an unset key, so audio starts
        // on.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            Camera.main.GetComponent<AudioSource>().mute = false;
            musicBtn.GetComponent<Image>().sprite = musicSprites[0];
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().mute = true;
            musicBtn.GetComponent<Image>().sprite = musicSprites[1];
        }
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            GameObject.Find("water").GetComponent<AudioSource>().mute = false;
            soundBtn.GetComponent<Image>().sprite = soundSprites[0];
        }
        else
        {
            GameObject.Find("water").GetComponent<AudioSource>().mute = true;
            soundBtn.GetComponent<Image>().sprite = soundSprites[1];
        }
    }
    public void rate()
    {
        Application.OpenURL(gameManager.rateUrl);
    }
    public void leader()
    {
        // The leaderboard UI opens straight after the report call, without waiting for its
        // callback.
        Social.ReportScore(PlayerPrefs.GetInt("highScore"), gameManager.leaderBoardId, (bool success) =>
        {

        });
        Social.ShowLeaderboardUI();
    }
    public void sound()
    {
        // Only toggles the saved flag between 0 and 1; Update applies the mute and the sprite on
        // the next frame.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        PlayerPrefs.Save();
    }
    public void music()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
        }
        PlayerPrefs.Save();
    }
    public void retry()
    {
        PlayerPrefs.SetInt("showAd", PlayerPrefs.GetInt("showAd") + 1);
        PlayerPrefs.Save();
        Camera.main.GetComponent<Service_pelvetec>().CallVideoAppeared();
        Camera.main.GetComponent<Service_pelvetec>().CallCommentAppeared();
        // Reloads the scene that is running now, so its scripts start again from Start.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void OnBackMainBtnClick()
    {
        SceneManager.LoadScene("MainUI");
    }
    public void OnVideoIsReward()
    {
        service.CallVideo(11);
    }
}
