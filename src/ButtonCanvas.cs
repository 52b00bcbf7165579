/*
 * Drives the in-level UI: on Start it finds the Balls object and the GameManager, shows the
 * tutorial for early scenes, writes the level label and shows only the in-game panel. Buttons
 * pause or resume by toggling the pause panel, the BallManager and Time.timeScale together, or
 * load other scenes. Winning runs WaitWin, which plays the win sound and camera particles and a
 * second later calls LevelCompleted; that shows the completion panel with stars for the remaining
 * balls and stores stars and an unlock flag in PlayerPrefs. Scene names must parse as integers,
 * since int.Parse throws on anything else.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonCanvas : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject LevelCompletePanel;
    public GameObject inGamePanel;
    public GameObject retryBtn;
    public GameObject Tut;
    GameObject balls;
   
    public GameObject[] tempYellowStars;
   
    public GameObject[] tempWhiteStars;
   
    Text levelTxtIngame;
    Text levelTxtLvlComplete;
    GameManager1 gm;
    private bool soundOn;

    private void Start()
    {
        FirstStep();
    }
    public void OnTut()
    {
        Tut.SetActive(false);
    }
    public void SoundOnandOff()
    {
        // Each press reads the kept music: when it is audible (soundOn) it is muted; otherwise the volume is set to 0.8.
        soundOn = FindObjectOfType<AdMobManager>().audioManager.volume > 0;
        if (soundOn)
        {
            FindObjectOfType < AdMobManager>().audioManager.volume = 0;
        }
        else
        {
            FindObjectOfType<AdMobManager>().audioManager.volume = 0.8f;
        }
    }
  
    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Home()
    {
        SceneManager.LoadScene("game2_red");
       
    }

    public void Menu()
    {
        SceneManager.LoadScene("Level_red");
    }

    public void Levels()
    {
        SceneManager.LoadScene("Level_red");
    }
    public void Next()
    {
        
        // Scene names are level numbers: "1005" loads "1006", while "1100" gives 1101, which fails
        // the test and returns to "Level_red".
        if (int.Parse(SceneManager.GetActiveScene().name) + 1 < 1101)
        {
            SceneManager.LoadScene((int.Parse(SceneManager.GetActiveScene().name) + 1).ToString());
        }
        else
        {
            SceneManager.LoadScene("Level_red");
        }
    }

    public void pauseBtn()
    {
        pausePanel.SetActive(true);
        // Disabling BallManager stops its per-frame updates, and a timeScale of 0 freezes
        // time-scaled motion; ClosePausepanel undoes both.
        balls.GetComponent<BallManager>().enabled = false;
        Time.timeScale = 0;
    }

    public void ClosePausepanel()
    {
        pausePanel.SetActive(false);
        balls.GetComponent<BallManager>().enabled = true;
        Time.timeScale = 1;
    }
    public void WaitWin()
    {
        gm.audioManager.clip = gm.winsound;
        gm.audioManager.Play();
        // Plays each direct child of the main camera that has a ParticleSystem; other children are
        // skipped.
        for (int i = 0; i < Camera.main.transform.childCount; i++)
        {
            if (Camera.main.transform.GetChild(i).GetComponent<ParticleSystem>() != null)
            {
                Camera.main.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
            }
        }
        // Invoke counts scaled time, so this one-second delay elapses only while Time.timeScale is
        // above zero.
        Invoke("LevelCompleted", 1);
    }
    public void CallShowAds()
    {
        // Reaches the current Android activity through the UnityPlayer bridge and calls its Java
        // method show_Inter_Ad with no arguments.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("show_Inter_Ad");
    }

    public void LevelCompleted()
    {
        // Nothing happens while any glass remains in the GameManager's list.
        if (gm.glasses.Count <= 0)
        {
            CallShowAds();
            inGamePanel.SetActive(false);
            pausePanel.SetActive(false);
            LevelCompletePanel.SetActive(true);
            // Stars follow the remaining ball count: 3 lights every yellow star, 2 and 1 light
            // that many yellow stars from the front plus white ones from the end, and 0 lights
            // every white star; any other count shows none and stores nothing.
            if (balls.GetComponent<BallManager>().balls.Count == 3)
            {
                // The key uses the scene number minus one, so scene "1001" writes "Star1000", the
                // key LevelSelection reads for its first entry; the stored value is replaced when
                // it does not exceed the new count.
                if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) <= 3)
                {
                    PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 3);
                }
                for (int i = 0; i < tempYellowStars.Length; i++)
                {
                    tempYellowStars[i].SetActive(true);
                   
                }

            }
            else if (balls.GetComponent<BallManager>().balls.Count == 2)
            {
                if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) <= 2)
                {
                    PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 2);
                }
                tempYellowStars[0].SetActive(true);
                
                tempYellowStars[1].SetActive(true);
                
                tempWhiteStars[tempWhiteStars.Length-1].SetActive(true);
                
            }
            else if (balls.GetComponent<BallManager>().balls.Count == 1)
            {
                if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) <= 1)
                {
                    PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 1);
                }
                tempYellowStars[0].SetActive(true);
               
                tempWhiteStars[tempWhiteStars.Length - 1].SetActive(true);
                tempWhiteStars[tempWhiteStars.Length - 2].SetActive(true);
                
            }
            else if (balls.GetComponent<BallManager>().balls.Count == 0)
            {
                // With no balls left, 0 is written only when the stored value is below 1.
                if (PlayerPrefs.GetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1)) < 1)
                {
                    PlayerPrefs.SetInt("Star" + (int.Parse(SceneManager.GetActiveScene().name) - 1), 0);
                }
                for (int i = 0; i < tempWhiteStars.Length; i++)
                {
                    tempWhiteStars[i].SetActive(true);
                }
                
            }
            balls.SetActive(false);
            // Searches direct children only; if several are named LevelTxt, the last one wins.
            foreach (Transform child in LevelCompletePanel.transform)
            {
                if (child.name == "LevelTxt")
                {
                    levelTxtLvlComplete = child.GetComponent<Text>();

                }
            }
            levelTxtLvlComplete.text = "关卡-" + (int.Parse(SceneManager.GetActiveScene().name) - 1000).ToString();
            int unlockLevel = int.Parse(SceneManager.GetActiveScene().name);
            // Scene "1001" sets "Level-1000" to 1, which LevelSelection treats as the completed
            // flag for entry 0; Save writes the preferences out at once.
            PlayerPrefs.SetInt("Level-" + (unlockLevel - 1).ToString(), 1);
            PlayerPrefs.Save();
        }
    }
    private void FirstStep()
    {
        // The tutorial panel is shown for scene numbers below 1004.
        if (int.Parse(SceneManager.GetActiveScene().name) < 1004)
        {
            Tut.SetActive(true);
        }
        balls = GameObject.Find("Balls");
        gm = GameObject.Find("GameManager").GetComponent<GameManager1>();
        foreach (Transform child in inGamePanel.transform)
        {
            if (child.name == "LevelTxt")
            {
                levelTxtIngame = child.GetComponent<Text>();

            }
        }
        // The label shows the scene number minus 1000, so scene "1007" shows 7 after the prefix.
        levelTxtIngame.text = "关卡-" + (int.Parse(SceneManager.GetActiveScene().name) - 1000).ToString();
        pausePanel.SetActive(false);
        LevelCompletePanel.SetActive(false);
        inGamePanel.SetActive(true);

    }
}
