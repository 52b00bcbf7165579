/*
 * Checks the pancake-stacking game and its menu on the scenes PancakeScene builds. Each fact runs
 * in a fresh instance whose constructor resets the host, the static pancake count and the music
 * singleton before registering the scenes, and Dispose fails the fact if an exception was logged.
 * Load loads a scene, runs 0.1 seconds and returns that scene's Global; After presses a button,
 * runs 0.1 seconds and returns the active scene's name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static PancakeScene;

public class PancakeTests : IDisposable
{
    public PancakeTests()
    {
        Host.Reset();
        // Both statics outlive scene loads, so they are cleared before each fact.
        Global.PanCakesNumber = 0;
        AudioManager_die._instance = null;
        Register();
    }

    private static Global Load(string scene)
    {
        Host.LoadScene(scene);
        Run(0.1f);
        return PancakeScene.Global;
    }

    /// <summary>
    /// The three coin labels, which the facts expect to show the same value.
    /// </summary>
    private static string[] Coins(Global g)
    {
        return new[] { g.coinCount.text, g.coinCount2.text, g.coinCount3.text };
    }

    private static string After(Action press)
    {
        press();
        Run(0.1f);
        return SceneManager.GetActiveScene().name;
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }

    [Fact]
    public void DropBelowArrowStacksPancakeAndAboveCancels()
    {
        // Releasing at y 900, below the arrow at 1400, drops a pancake tinted with the player's
        // colour; the button snaps back to (540, 300) and its shade fades to alpha 0.
        Global g = Load("DieGame");
        Transform button = Drag.transform;
        DragTo(900f);
        SpriteRenderer first = g.MyPancakes[0].GetComponent<SpriteRenderer>();
        Assert.Equal(g.Player.GetComponent<SpriteRenderer>().color, first.color);
        Assert.Equal(-0.3125f, first.transform.position.y, 3);
        Assert.Equal(new Vector3(540f, 300f, 0f), button.position);
        Assert.Equal(0f, button.GetChild(0).GetComponent<Image>().color.a, 3);

        // Lifted 0.5 above the top; rest position near the one below: zoom.
        DragTo(300f);
        // 0.1875 is 0.5 above the first pancake's -0.3125, and the second pancake's sortingOrder
        // is 2.
        Assert.Equal(0.1875f, g.MyPancakes[1].transform.position.y, 3);
        Assert.Equal(2, g.MyPancakes[1].GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(5.2f, Camera.main.orthographicSize, 3);

        // Releasing at 1700, above the arrow, adds no pancake and still returns the button.
        DragTo(1700f);
        Assert.Equal(2, g.MyPancakes.Count);
        Assert.Equal(new Vector3(540f, 300f, 0f), button.position);

        // Fallen far below the rest position: no zoom.
        g.MyPancakes[1].transform.position = new Vector3(0f, -8f, 0f);
        DragTo(800f);
        Assert.Equal(3, g.MyPancakes.Count);
        Assert.Equal(5.2f, Camera.main.orthographicSize, 3);
    }

    [Fact]
    public void RunSeedsCoinsAndVideoButtonsFollowVideoAppear()
    {
        Global g = Load("DieGame");
        // With no stored Coin all three labels start at 50; the video buttons follow
        // GlobalValue.VideoAppear on the next frame.
        Assert.Equal(new[] { "50", "50", "50" }, Coins(g));
        Assert.False(g.ThreeVideoBtn.activeSelf || g.PanBtn.activeSelf);
        GlobalValue.VideoAppear = 1;
        Run(0.05f);
        Assert.True(g.ThreeVideoBtn.activeSelf && g.PanBtn.activeSelf);

        PlayerPrefs.SetInt("Coin", 120);
        Assert.Equal(new[] { "120", "120", "120" }, Coins(Load("DieGame")));
    }

    [Fact]
    public void GameOverSavesBeatenBestAddsScoreToCoinsAndAsksAd()
    {
        // Three pancakes beat the stored best of 2: game over writes 3 to both score texts, adds 3
        // to the 50 coins for 53, requests an interstitial and sets every pancake's EyesStat to 3.
        PlayerPrefs.SetInt("Best", 2);
        Global g = Load("DieGame");
        DragTo(900f);
        DragTo(800f);
        DragTo(700f);
        g.GameOver();
        Assert.Equal("3", g.BestScore.GetComponent<Text>().text);
        Assert.Equal("3", g.CurrentScore.GetComponent<Text>().text);
        Assert.Equal(new[] { "53", "53", "53" }, Coins(g));
        Assert.Contains("Android: show_Inter_Ad()", Log);
        Assert.All(g.MyPancakes, p => Assert.Equal(3, p.GetComponent<Animator>().GetInteger("EyesStat")));

        // A one-pancake round afterwards leaves the best at 3.
        g = Load("DieGame");
        DragTo(900f);
        g.GameOver();
        Assert.Equal("3", g.BestScore.GetComponent<Text>().text);
    }

    [Fact]
    public void ReLiveByCoinsRebuildsTowerOrAsksToastWhenShort()
    {
        // 99 coins fall short of the 100 a revive costs: a toast is logged and both coins and
        // tower stay.
        PlayerPrefs.SetInt("Coin", 99);
        Global g = Load("DieGame");
        DragTo(900f);
        DragTo(800f);
        GameObject[] old = g.MyPancakes.ToArray();
        g.ReLiveByCoins();
        Run(0.1f);
        Assert.Contains("Android: show_Toast(金币不足)", Log);
        Assert.Equal(99, PlayerPrefs.GetInt("Coin"));
        Assert.True(old[0] && old[1] && g.MyPancakes.Count == 2);

        // With 150 the label drops to 50 at once; 0.1 s later the old pancakes are gone and input
        // is off while the tower is rebuilt from Originpos, one pancake per 0.2 s, the score
        // counting 1 then 2 before the EventSystem returns.
        PlayerPrefs.SetInt("Coin", 150);
        g.ReLiveByCoins();
        Assert.Equal("50", g.coinCount.text);
        Run(0.1f);
        Assert.False(old[0] || old[1] || g.EventSys.activeSelf);
        Assert.Equal("0", g.PanScore.text);
        Run(0.1f);
        Assert.Equal(new Vector3(0f, -4f, 0f), Assert.Single(g.MyPancakes).transform.position);
        Run(0.2f);
        Assert.Equal("1", g.PanScore.text);
        Assert.False(g.EventSys.activeSelf);
        Run(0.2f);
        Assert.Equal("2", g.PanScore.text);
        Assert.True(g.EventSys.activeSelf);
    }

    [Fact]
    public void LeavingLoadsScenesAndMusicLivesUntilBackBtn()
    {
        // StartGame loads DieGame; mm returns to the menu and shows an interstitial, and on that
        // reload the first music object survives while the new copy is destroyed.
        Assert.Equal("DieGame", After(Load("DieDieLeMain").StartGame));
        AudioManager_die first = Music;
        Assert.Equal("DieDieLeMain", After(PancakeScene.Global.mm));
        Assert.Contains("Android: show_Inter_Ad()", Log);
        Assert.True(first && !Music);

        // BackBtn asks for the UI type and loads MainUI, taking the music with it; after the next
        // menu load the new music object is the singleton, and with UITpyeAppear 2 BackBtn loads
        // MainUI2.
        Assert.Equal("MainUI", After(PancakeScene.Global.BackBtn));
        Assert.Contains("Android: get_UI_Type()", Log);
        Assert.False(first);
        Load("DieDieLeMain");
        Assert.Same(Music, AudioManager_die._instance);
        GlobalValue.UITpyeAppear = 2;
        Assert.Equal("MainUI2", After(PancakeScene.Global.BackBtn));
        Assert.False(Music);
    }

    [Fact]
    public void MenuShowsStoredBestOrZero()
    {
        Load("DieDieLeMain");
        // The menu shows the stored Best after a fixed prefix, or 0 when none is stored.
        Assert.Equal("最高分数 : 0", Best.text);
        PlayerPrefs.SetInt("Best", 7);
        Load("DieDieLeMain");
        Assert.Equal("最高分数 : 7", Best.text);
    }

    [Fact]
    public void WheelSpinsToTheRolledSliceAndPaysItsReward()
    {
        Load("DieDieLeMain");
        Wheel.gameObject.SetActive(true);
        Run(0.1f);
        // Slice borders follow cumulative probabilities: 0.5, 0.3 and 0.2 of 360 give 0-180,
        // 180-288 and 288-360; each fill is its width over 360, and each slice and its divider
        // (children 3 to 5) are turned by (360 - start) % 360, e.g. 72 for the third.
        float[] starts = { 0f, 180f, 288f, 360f };
        Assert.Equal(6, Rotater.childCount);
        for (int i = 0; i < 3; i++)
        {
            Transform part = Rotater.GetChild(i);
            float turn = (360f - starts[i]) % 360f;
            Assert.Equal((starts[i + 1] - starts[i]) / 360f, part.GetComponent<Image>().fillAmount, 3);
            Assert.Equal(turn, part.localRotation.eulerAngles.z, 2);
            Assert.Equal(turn, Rotater.GetChild(3 + i).localRotation.eulerAngles.z, 2);
        }
        // The Spin button shows only some time after activation, within the 0.5 s run here.
        Assert.False(Spin.gameObject.activeSelf);
        Run(0.4f);
        Assert.True(Spin.gameObject.activeSelf);

        // With VideoAppear 1 a spin asks for a rewarded video; with 0 the wheel spins directly and
        // Back is hidden while it turns.
        GlobalValue.VideoAppear = 1;
        Spin.onClick.Invoke();
        Assert.Contains("Android: show_Inter_Video_Ad(4)", Log);

        GlobalValue.VideoAppear = 0;
        Spin.onClick.Invoke();
        Spin.onClick.Invoke();
        Assert.False(Back.gameObject.activeSelf);
        // Coins are still 50 at 8.3 s; after the reward, won comes from the total, e.g. 250 / 100
        // - 1 = 1 for the 200 slice, and the wheel must rest in the middle 82% of that slice.
        Run(8.3f);
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        Run(0.2f);
        int won = PlayerPrefs.GetInt("Coin") / 100 - 1;
        float range = starts[won + 1] - starts[won];
        Assert.InRange(Rotater.localRotation.eulerAngles.z, starts[won] + 0.09f * range, starts[won] + 0.91f * range);
        string coins = PlayerPrefs.GetInt("Coin") + "";
        Assert.Equal(coins, GameObject.FindGameObjectWithTag("MyCoins").GetComponent<Text>().text);
        Assert.Equal("金币 " + (won + 1) * 100, ViewName.text);
        // Four flying coin objects exist and are gone 3.1 s later, when Spin and Back return, the
        // reward view hides and the coin text matches the stored total.
        Assert.Equal(4, Wheel.parentsPos.childCount);
        Run(3.1f);
        Assert.Equal(0, Wheel.parentsPos.childCount);
        Assert.True(Spin.gameObject.activeSelf && Back.gameObject.activeSelf && !View.gameObject.activeSelf);
        Assert.Equal(coins, Wheel.coinText.text);

        Back.onClick.Invoke();
        Assert.False(Wheel.gameObject.activeSelf);
    }

    [Fact]
    public void StoredSettingsGiveDefaultsAndLotteryTimes()
    {
        // With nothing stored the settings read 0, 1, 0 and 100 and the three appear keys are
        // written; an unset lottery time reads as about one day before now and its string form is
        // saved, and a stored ToString value reads back unchanged.
        Assert.Equal(new[] { 0, 1, 0, 100 }, new[] { GlobalValue.VideoAppear, GlobalValue.UITpyeAppear, GlobalValue.CommentAppear, GlobalValue.GetNoTest_BL });
        Assert.True(PlayerPrefs.HasKey("videoAppear") && PlayerPrefs.HasKey("uiTpyeAppear") && PlayerPrefs.HasKey("commentAppear"));
        GlobalValue.ReadLastChoujiangTime();
        Assert.InRange(DateTime.Now.AddDays(-1) - GlobalValue.LastChoujiangTime, TimeSpan.Zero, TimeSpan.FromSeconds(5));
        Assert.Equal(GlobalValue.LastChoujiangTime.ToString(), PlayerPrefs.GetString("LastChoujiangTime"));
        DateTime stored = new DateTime(2024, 5, 6, 7, 8, 9);
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", stored.ToString());
        GlobalValue.ReadLastAutoOpenChoujiangTime();
        Assert.Equal(stored, GlobalValue.LastAutoOpenChoujiangTime);
    }
}
