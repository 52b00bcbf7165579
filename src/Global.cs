/*
 * Runs a pancake-stacking scene from the main camera. It holds the scene's objects, keeps the coin
 * balance under the PlayerPrefs key Coin and three labels that show it, and serves DragPancke,
 * which reads its references and calls GrowCamera. Start resets the static counters on each scene
 * load, and GameOver banks the score as coins and as the best score. ReLiveByCoins spends 100
 * coins to rebuild a stack of the same height through pankCakesCoroutine, and the remaining
 * methods switch scenes or show and hide the video buttons from GlobalValue.VideoAppear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Global : MonoBehaviour
{
    public GameObject Player;
    public GameObject PhysicPancake;
    public GameObject Arrow;
    public GameObject Hb;
    /// <summary>
    /// Static, so it outlives scene loads; Start sets it back to zero.
    /// </summary>
    public static int PanCakesNumber = 0;
    public List<GameObject> MyPancakes;
    public GameObject Panel;
    public GameObject BestScore;
    public GameObject CurrentScore;
    public static bool gameStart = true;
    public Service service;
    public Transform Originpos;
    public Text PanScore;
    public GameObject VideoPanel;
    public GameObject VideoBtn;

    public Text coinCount;
    public Text coinCount2;
    public Text coinCount3;
    public GameObject ThreeVideoBtn;
    public GameObject PanBtn;
    public GameObject EventSys;

    private void OnEnable()
    {
        if (SceneManager.GetActiveScene().name == "DieGame")
        {
            // Three labels mirror the same coin balance, and each write below refreshes all three.
            // OnEnable runs before Start seeds a first run's 50 coins, so 50 is the default here.
            coinCount.text = PlayerPrefs.GetInt("Coin", 50).ToString();
            coinCount2.text = coinCount.text;
            coinCount3.text = coinCount.text;
        }
    }

    private void Start()
    {
        if (!PlayerPrefs.HasKey("Coin"))
        {
            PlayerPrefs.SetInt("Coin", 50);
        }
        gameStart = true;
        PanCakesNumber = 0;

        // Values other than 0 and 1 leave both buttons as they are.
        if (GlobalValue.VideoAppear == 1)
        {
            ThreeVideoBtn.SetActive(true);
            PanBtn.SetActive(true);
        }
        else if (GlobalValue.VideoAppear == 0)
        {
            ThreeVideoBtn.SetActive(false);
            PanBtn.SetActive(false);
        }
    }

    private void Update()
    {
        // Only this label is refreshed every frame. The button toggle below repeats each frame, so
        // a change to VideoAppear shows at once.
        coinCount3.text = PlayerPrefs.GetInt("Coin").ToString();
        if (GlobalValue.VideoAppear == 1)
        {
            ThreeVideoBtn.SetActive(true);
            PanBtn.SetActive(true);
        }
        else if (GlobalValue.VideoAppear == 0)
        {
            ThreeVideoBtn.SetActive(false);
            PanBtn.SetActive(false);
        }
    }

    public IEnumerator pankCakesCoroutine(int Number)
    {
        VideoPanel.SetActive(false);
        PanScore.text = 0.ToString();
        PanCakesNumber = 0;
        // Input stays off while the stack is rebuilt, so no drag can add pancakes in between.
        EventSys.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        for (int i = 0; i < Number; i++)
        {
            PanCakesNumber += 1;
            PhysicPancake.GetComponent<SpriteRenderer>().color = Player.GetComponent<SpriteRenderer>().color;
            GameObject pancake = Instantiate(PhysicPancake, new Vector3(Originpos.position.x, Originpos.position.y, 0f), Quaternion.Euler(0, 0, 0));
            pancake.GetComponent<SpriteRenderer>().sortingOrder = PanCakesNumber;
            MyPancakes.Add(pancake);// 松开游戏物体后放置为结果位置
            // The label shows each count only after its wait, so it trails the spawns; three
            // pancakes take about 0.75 seconds in all.
            yield return new WaitForSeconds(0.2f);
            PanScore.text = PanCakesNumber.ToString();
        }
        EventSys.SetActive(true);
    }

    public void GameOver()
    {
        gameStart = false;
        Panel.SetActive(true);
        Hb.SetActive(true);
        // The score is read back from the PanScore label text.
        if (int.Parse(PanScore.text) > PlayerPrefs.GetInt("Best", 0))
        {
            PlayerPrefs.SetInt("Best", int.Parse(PanScore.text));
        }
        BestScore.GetComponent<Text>().text = PlayerPrefs.GetInt("Best", 0).ToString();
        CurrentScore.GetComponent<Text>().text = PanScore.text;
        // Coins grow by the score; for example, 50 coins and a score of 12 leave 62.
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + int.Parse(PanScore.text));
        coinCount.text = PlayerPrefs.GetInt("Coin").ToString();
        coinCount2.text = coinCount.text;
        coinCount3.text = coinCount.text;
        service.CallShowAds();

        for (int i = 0; i < MyPancakes.Count; i++)
        {
            MyPancakes[i].GetComponent<Animator>().SetInteger("EyesStat", 3);
        }
    }

    public void ReLiveByCoins()
    {
        if (PlayerPrefs.GetInt("Coin") >= 100)
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 100);
            coinCount.text = PlayerPrefs.GetInt("Coin").ToString();
            coinCount2.text = coinCount.text;
            coinCount3.text = coinCount.text;
            // The count is taken before the list is cleared, and every object tagged Cake is
            // destroyed, not only the listed ones. For example, 130 coins leave 30 after this.
            int pancakeCount = MyPancakes.Count;
            GameObject[] cakes = GameObject.FindGameObjectsWithTag("Cake");
            for (int i = 0; i < cakes.Length; i++)
            {
                Destroy(cakes[i]);
            }
            MyPancakes.Clear();
            StartCoroutine(pankCakesCoroutine(pancakeCount));
        }
        else
        {
            Camera.main.GetComponent<Service>().CallShowToast("金币不足");
        }
    }

    public void GrowCamera()
    {
        Camera.main.orthographicSize += 0.2f;
        // Widening the view by 0.2 and raising it by 0.2 keeps the bottom edge in place while the
        // view extends upward.
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.2f, Camera.main.transform.position.z);
    }
    // 主页
    public void mm()
    {
        SceneManager.LoadScene("DieDieLeMain");
        // LoadScene takes effect after this frame, so the ad call still runs here.
        service.CallShowAds();
    }
    public void StartGame()
    {
        SceneManager.LoadScene("DieGame");
    }

    public void BackBtn()
    {
        // Called before UITpyeAppear is read. A value other than 1 or 2 loads no scene, yet the
        // audio manager is still destroyed.
        Camera.main.GetComponent<Service>().CallUIType();
        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("MainUI");
        }
        else if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("MainUI2");
        }
        Destroy(AudioManager_die._instance.gameObject);
    }
}
