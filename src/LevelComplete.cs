/*
 * Runs the level-complete screen. Awake finds four buttons by name and wires them to the home,
 * retry, next-level and video-reward handlers. Start marks SausageControl as completed and reads
 * the stored level. Update fades the background and shows the reward button only while
 * GlobalValue.VideoAppear is 1. Moving on decrements the stored level and loads the numbered scene
 * one below the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour {

    private SausageControl sausageControl;

    private InGame inGameScript;

    public Image bg;

    GameObject cHome;

    GameObject cRetry;

    GameObject cNext;

    GameObject videoReward;

    Service_hotDog service;

    float alpha;




    /// <summary>
    /// Static, so it is shared by every instance; Start reloads it from the stored level and
    /// LoadingNextLevel decrements it before saving.
    /// </summary>
    static int i;


	// Use this for initialization
	void Awake () {

        cHome = GameObject.Find("CHome");

        cRetry = GameObject.Find("CRetry");

        cNext = GameObject.Find("CNext");

        videoReward = GameObject.Find("VideoReward");

        cHome.GetComponent<Button>().onClick.AddListener(OnBackBtnClick);

        cRetry.GetComponent<Button>().onClick.AddListener(OnRetryBtnClick);

        cNext.GetComponent<Button>().onClick.AddListener(LoadingNextLevel);

        videoReward.GetComponent<Button>().onClick.AddListener(OnVideoRewardClick);

        service = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Service_hotDog>();

    }

    void Start () {
        sausageControl = FindObjectOfType<SausageControl>();

        inGameScript = FindObjectOfType<InGame>();

        sausageControl.levelCompleted = true;

        i = PlayerPrefs.GetInt("level", 0);

    }
	
	// Update is called once per frame
	void Update () {

        alpha = bg.color.a;

        // Alpha drops 1.25 per second until it is 0.01 or less, so a fade from fully opaque takes
        // about 0.8 seconds.
        if (alpha > 0.01)
        {
            alpha -= 1.25f * Time.deltaTime;
        }

        bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, alpha);

        if (GlobalValue.VideoAppear == 1)
        {
            videoReward.SetActive(true);
        }
        else
        {
            videoReward.SetActive(false);
        }

    }

    void LoadingNextLevel()
    {

        i--;

        PlayerPrefs.SetInt("level", i);

        // Scene names must parse as integers. The next scene is the current name minus one,
        // wrapped by 36. For example, "10" loads "9" and "0" loads "35".
        SceneManager.LoadScene(((int.Parse(SceneManager.GetActiveScene().name) + 35) % 36).ToString());

        // Unity finishes a LoadScene call on a later frame, so the active scene here is still the
        // current one; from scene 10 this saves 9.
        PlayerPrefs.SetInt("lastlevel",int.Parse(SceneManager.GetActiveScene().name) - 1);
    }

    public void OnBackBtnClick()
    {
        
        Destroy(XAudioManager.Instance.gameObject);
        SceneManager.LoadScene("RollingHotDogMainScene");
    }

    public void OnRetryBtnClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnVideoRewardClick()
    {
        service.CallVideo(7);


    }
}
