/*
 * Checks several smaller game pieces: a HotDog level with its camera, fill bar and level-complete
 * panel; a block menu with music and quit controls; an audio hub; and standalone video, block and
 * back-button scripts. The constructor clears the static singleton instances, splits log output
 * into errors and log, and registers scene builders. The builders store the created components in
 * fields, so after a load the fields refer to the new scene while a kept singleton can still be
 * compared against them. Some tests compare log in full, and Dispose fails the test if any
 * exception was logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HotDogBlockTests : IDisposable
{
    private readonly List<string> log = new List<string>();
    private readonly List<string> errors = new List<string>();
    private GameObject part, panel;
    private XCameraFollow follow;
    private SausageControl sausage;
    private InGame inGame;
    private AudioManager music;
    private Menu_pelvetec menu;
    private QuitControll quit;
    private AudioController hub;

    public HotDogBlockTests()
    {
        Host.Reset();
        // The static instances are cleared so the first scene of each test sets its own.
        XAudioManager.Instance = null;
        AudioManager.instance = null;
        AudioController.instance = null;
        // Exceptions go to errors, checked in Dispose; every other message goes to log.
        Application.logMessageReceived += (c, s, t) => (t == LogType.Exception ? errors : log).Add(c);
        Host.RegisterScene("10", HotDog);
        Host.RegisterScene("PelvetecDongMenu", BlockMenu);
        // Both hub scene names use one builder, so moving between them exercises the kept
        // AudioController.
        Host.RegisterScene("3.Start", Hub);
        Host.RegisterScene("1.Home", Hub);
    }

    public void Dispose()
    {
        Assert.Empty(errors);
    }

    private static T Ui<T>(string name) where T : Component
    {
        // Creates an object named name carrying only T and returns that component.
        return new GameObject(name, typeof(T)).GetComponent<T>();
    }

    private static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    private void HotDog()
    {
        new GameObject("XAudioManager", typeof(AudioSource), typeof(XAudioManager));
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 1, -10);
        follow = cam.AddComponent<XCameraFollow>();
        follow.offSet = new Vector3(3, 0, 0);
        // Four background sprites; the camera test expects the one chosen to be among them.
        follow.bg = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        new GameObject("bg", typeof(SpriteRenderer)).transform.parent = cam.transform;
        sausage = new GameObject("Sausage").AddComponent<SausageControl>();
        // The child under the Sausage whose x position the fill and camera tests set.
        part = new GameObject("part-3");
        part.transform.parent = sausage.transform;
        new GameObject("Finish").tag = "Finish";
        // Finish sits at x 60, the end of the level in the fill tests.
        GameObject.Find("Finish").transform.position = new Vector3(60, 0, 0);
        inGame = new GameObject("InGame").AddComponent<InGame>();
        inGame.fillImg = Ui<Image>("Fill");
        inGame.fillImg.fillAmount = 0;
        inGame.currentLvl = Ui<Text>("CurrentLevel");
        inGame.nextLvl = Ui<Text>("NextLevel");
        panel = new GameObject("LevelComplete");
        // Starts inactive; tests activate it to stand for a completed level.
        panel.SetActive(false);
        panel.AddComponent<LevelComplete>().bg = Ui<Image>("Background");
        foreach (string name in new[] { "CHome", "CRetry", "CNext", "VideoReward" })
        {
            Ui<Button>(name).transform.parent = panel.transform;
        }
    }

    private void Click(string button)
    {
        // Invokes the listeners of the named button and steps one frame so their effects apply.
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        Host.Frame();
    }

    private float Fill(float x)
    {
        // Moves the part to x and returns the fill after one frame.
        part.transform.position = new Vector3(x, 0, 0);
        Host.Frame();
        return inGame.fillImg.fillAmount;
    }

    private void BlockMenu()
    {
        music = new GameObject("Audio_Ads", typeof(AudioSource)).AddComponent<AudioManager>();
        music.source = music.GetComponent<AudioSource>();
        music.bgClip = new AudioClip();
        menu = new GameObject("Canvas").AddComponent<Menu_pelvetec>();
        menu.soundButton = Ui<Image>("Sound");
        menu.soundOn = new Sprite();
        menu.soundOff = new Sprite();
        menu.QuitPanel = new GameObject("QuitPanel");
        menu.QuitPanel.SetActive(false);
        quit = menu.gameObject.AddComponent<QuitControll>();
        // QuitControll and the menu share one QuitPanel.
        quit.QuitPanel = menu.QuitPanel;
    }

    private void Hub()
    {
        new GameObject("Main Camera", typeof(Camera), typeof(AudioSource)).tag = "MainCamera";
        hub = new GameObject("AudioController", typeof(AudioSource)).AddComponent<AudioController>();
        // Five child sources in a fixed order; HubSources reads them back in the same order after
        // the camera and hub sources.
        AudioSource[] sources = new AudioSource[5];
        for (int i = 0; i < 5; i++)
        {
            sources[i] = Ui<AudioSource>("Sound" + i);
            sources[i].clip = new AudioClip();
            sources[i].transform.parent = hub.transform;
        }
        hub.inGamePlaySound = sources[0];
        hub.collectableSound = sources[1];
        hub.lineIncreaseSound = sources[2];
        hub.playerfall = sources[3];
        hub.midPointSound = sources[4];
        hub.BackgroundMusic = new AudioClip();
        hub.bgm4 = new AudioClip();
        hub.ComboClip = new[] { new AudioClip(), new AudioClip() };
        hub.IconClip = new AudioClip();
        hub.StartClip = new AudioClip();
        hub.FailClip = new AudioClip();
        hub.btnSfx = new AudioClip();
    }

    private static List<AudioSource> HubSources(AudioController a)
    {
        // Seven entries: camera source, hub source, then the five children, so GetRange(2, 5) is
        // exactly the children.
        List<AudioSource> list = new List<AudioSource> { Camera.main.GetComponent<AudioSource>(), a.GetComponent<AudioSource>() };
        foreach (Transform child in a.transform)
        {
            list.Add(child.GetComponent<AudioSource>());
        }
        return list;
    }

    [Fact]
    public void LevelNumbersAndFillBarMovingForwardOnly()
    {
        // A stored level of -4 is expected to display as 4, with 5 next.
        PlayerPrefs.SetInt("level", -4);
        Host.LoadScene("10");
        Host.Frame();
        Assert.Equal("4", inGame.currentLvl.text);
        Assert.Equal("5", inGame.nextLvl.text);
        // With Finish at 60, the part at 30 gives 0.5.
        Assert.Equal(0.5f, Fill(30));
        // Moving back to 20 leaves the fill at 0.5, so it never decreases.
        Assert.Equal(0.5f, Fill(20));
        // At 90, past Finish, the fill stops at 1.
        Assert.Equal(1f, Fill(90));
    }

    [Fact]
    public void LevelCompleteFadesShowsVideoAndGoesToNextLevel()
    {
        PlayerPrefs.SetInt("level", -9);
        GlobalValue.VideoAppear = 1;
        Host.LoadScene("10");
        Host.Frame();
        panel.SetActive(true);
        Host.Frame();
        Assert.True(sausage.levelCompleted);
        // One frame after the panel appears, the background alpha is just under 1 and the sausage
        // is marked complete.
        Assert.InRange(panel.GetComponent<LevelComplete>().bg.color.a, 0.97f, 0.99f);
        Click("VideoReward");
        // Stored level -9 leads to a video request carrying 7.
        Assert.Equal("Android: show_Inter_Video_Ad(7)", log[log.Count - 1]);
        GlobalValue.VideoAppear = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
        }
        // After 60 frames the background has faded out and the VideoReward button is gone.
        Assert.True(panel.GetComponent<LevelComplete>().bg.color.a <= 0.01f);
        Assert.Null(GameObject.Find("VideoReward"));
        Click("CNext");
        Assert.Equal("9", Scene());
        // CNext moves from level -9 to scene "9", storing level -10 and lastlevel 9.
        Assert.Equal("-10/9", PlayerPrefs.GetInt("level") + "/" + PlayerPrefs.GetInt("lastlevel"));
        Host.RegisterScene("0", HotDog);
        Host.RegisterScene("35", HotDog);
        Host.LoadScene("0");
        Host.Frame();
        panel.SetActive(true);
        // From scene "0", CNext is expected to load scene "35".
        Click("CNext");
        Assert.Equal("35", Scene());
    }

    [Fact]
    public void RetryReloadsLevelAndHomeDropsKeptAudio()
    {
        // Target of CHome; it holds its own XAudioManager.
        Host.RegisterScene("RollingHotDogMainScene", () => new GameObject("MenuAudio", typeof(XAudioManager)));
        Host.LoadScene("10");
        Host.Frame();
        XAudioManager kept = XAudioManager.Instance;
        panel.SetActive(true);
        Host.Frame();
        GameObject old = panel;
        Click("CRetry");
        Assert.Equal("10", Scene());
        // Unity's == treats a destroyed object as null: the old panel is gone while the kept audio
        // manager survives the reload.
        Assert.True(old == null && kept != null);
        Assert.Same(kept, XAudioManager.Instance);
        panel.SetActive(true);
        Host.Frame();
        Click("CHome");
        Assert.Equal("RollingHotDogMainScene", Scene());
        // Going home destroys the kept audio manager, and the menu scene's copy becomes the
        // instance.
        Assert.True(kept == null);
        Assert.Same(GameObject.Find("MenuAudio").GetComponent<XAudioManager>(), XAudioManager.Instance);
    }

    [Fact]
    public void CameraStartsAtOffsetFollowsAndSlowsTime()
    {
        Host.LoadScene("10");
        // The service component is present right after loading, before any frame.
        Assert.NotNull(follow.GetComponent<Service_hotDog>());
        Host.Frame();
        Assert.Contains(follow.bgSprRen.sprite, follow.bg);
        // The camera starts at the part's x plus the offset of 3, keeping y 1 and z -10.
        Assert.Equal(new Vector3(3, 1, -10), follow.transform.position);
        part.transform.position = new Vector3(2, 0, 0);
        Host.Frame();
        // Part at x 2 moves the camera to x 5.
        Assert.Equal(new Vector3(5, 1, -10), follow.transform.position);
        follow.isTimeSlowingDown = true;
        float least = 1;
        for (int i = 0; i < 200; i++)
        {
            Host.Frame();
            least = Mathf.Min(least, Time.timeScale);
        }
        // Within 200 frames the time scale dips to between 0.08 and 0.1 and returns to 1.
        Assert.InRange(least, 0.08f, 0.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BlockMenuMusicSoundAndButtons()
    {
        Host.LoadScene("PelvetecDongMenu");
        Host.Frame();
        AudioManager kept = music;
        Assert.True(kept.source.isPlaying && kept.source.loop && !kept.source.mute);
        Assert.Same(kept.bgClip, kept.source.clip);
        Assert.Same(menu.soundOn, menu.soundButton.sprite);
        menu.SetAudio();
        // SetAudio stores "sound" 1 and mutes the kept source.
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(kept.source.mute);
        Assert.Same(menu.soundOff, menu.soundButton.sprite);
        menu.StartGame();
        Host.Frame();
        Assert.Equal("PelvetecDongTwoGame", Scene());
        // The block-game scene loads and the kept music source keeps playing.
        Assert.True(kept.source.isPlaying);
        kept.source.mute = false;
        Host.LoadScene("PelvetecDongMenu");
        Host.Frame();
        // The menu scene's new AudioManager is destroyed, and the kept one is muted again from the
        // stored setting.
        Assert.True(music == null && kept.source.mute);
        Assert.Same(kept, AudioManager.instance);
        Assert.Same(menu.soundOff, menu.soundButton.sprite);
        menu.SetAudio();
        Assert.False(kept.source.mute);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(menu.QuitPanel.activeSelf);
        // The back button loads "Main" and destroys the kept music.
        menu.OnBackMainBtnClick();
        Host.Frame();
        Assert.Equal("Main", Scene());
        Assert.True(kept == null);
    }

    [Fact]
    public void QuitPanelClosesCancelsAndQuits()
    {
        Host.LoadScene("PelvetecDongMenu");
        quit.QuitPanel.SetActive(true);
        quit.OnCloseBtnClick();
        Assert.False(quit.QuitPanel.activeSelf);
        quit.QuitPanel.SetActive(true);
        quit.OnCancleBtnClick();
        Assert.False(quit.QuitPanel.activeSelf);
        quit.OnQuitBtnClick();
        // Closing and cancelling log nothing; only the quit button logs.
        Assert.Equal(new[] { "Application: Quit()" }, log);
    }

    [Fact]
    public void BlockVideoKeepsNumberAndCallbackTakesTrueOrFalse()
    {
        ServicePelvetecDongBlock service = new GameObject("Main Camera").AddComponent<ServicePelvetecDongBlock>();
        service.CallVideo(3);
        // The number passed to CallVideo is kept in order_num_Block.
        Assert.Equal(3, service.order_num_Block);
        service.gameObject.SendMessage("GetVideoCallback", "true");
        // A "true" callback adds one log line after the request; a "false" callback adds none.
        Assert.Equal(new[] { "Android: show_Inter_Video_Ad(3)", "+++++++++++" }, log);
        service.gameObject.SendMessage("GetVideoCallback", "false");
        Assert.Equal(2, log.Count);
    }

    [Fact]
    public void BlockVariantKeepsOnlyItsCollider()
    {
        GameObject go = new GameObject("Block", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(CircleCollider2D), typeof(BoxCollider2D));
        FistBlock block = go.AddComponent<FistBlock>();
        block.spr = go.GetComponent<SpriteRenderer>();
        block.blockSpr = new[] { new Sprite(), new Sprite(), new Sprite() };
        block.blockCollider = go.GetComponents<Collider2D>();
        // Index 1 selects sprite 1 and enables only collider 1.
        block.RandomBlock(1);
        Assert.Same(block.blockSpr[1], block.spr.sprite);
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(block.blockCollider, c => c.enabled));
        // Index 3 is past the three sprites: the sprite stays and every collider is disabled.
        block.RandomBlock(3);
        Assert.Same(block.blockSpr[1], block.spr.sprite);
        Assert.Equal(new[] { false, false, false }, Array.ConvertAll(block.blockCollider, c => c.enabled));
    }

    [Fact]
    public void HubAudioKeptFollowsAllSoundPlayAndStopsLoopInHome()
    {
        Host.LoadScene("3.Start");
        Host.Frame();
        AudioController kept = hub;
        // The first hub load is expected to have AllSoundPlay and isSound set.
        Assert.True(GlobalValue.AllSoundPlay && kept.isSound);
        kept.PlayBirdSound();
        kept.PlayCollectionSound();
        kept.PlayLineIncreaseSound();
        kept.PlayPlayerFallDown();
        kept.PlayMidPointSound();
        GlobalValue.AllSoundPlay = false;
        Host.Frame();
        // Turning AllSoundPlay off silences every hub source on the next frame, but the five child
        // sources keep playing.
        Assert.All(HubSources(kept), s => Assert.Equal(0f, s.volume));
        Assert.All(HubSources(kept).GetRange(2, 5), s => Assert.True(s.isPlaying));
        GlobalValue.AllSoundPlay = true;
        Host.Frame();
        Assert.True(kept.inGamePlaySound.isPlaying);
        Host.LoadScene("1.Home");
        Camera.main.GetComponent<AudioSource>().volume = 0;
        Host.Frame();
        // The second hub's controller is destroyed; the kept one restores every volume to 1 and
        // stops the in-game loop.
        Assert.True(hub == null);
        Assert.Same(kept, AudioController.instance);
        Assert.All(HubSources(kept), s => Assert.Equal(1f, s.volume));
        Assert.False(kept.inGamePlaySound.isPlaying);
        GlobalValue.AllSoundPlay = false;
        Host.LoadScene("3.Start");
        Host.Frame();
        // AllSoundPlay set to false before loading stays false after the load.
        Assert.False(GlobalValue.AllSoundPlay);
    }

    [Fact]
    public void HubAudioSoundOffPlaysOnlyClipsAndStopsAlwaysStop()
    {
        // With IsSound 0, the Play methods for the five child sources start nothing.
        PlayerPrefs.SetInt("IsSound", 0);
        Host.LoadScene("3.Start");
        Host.Frame();
        hub.PlayBirdSound();
        hub.PlayCollectionSound();
        hub.PlayLineIncreaseSound();
        hub.PlayPlayerFallDown();
        hub.PlayMidPointSound();
        Assert.All(HubSources(hub), s => Assert.False(s.isPlaying));
        hub.PlayCombo(1);
        hub.PlayIcon();
        hub.PlayStart();
        hub.PlayFail();
        hub.PlaybtnSfx();
        AudioSource own = hub.GetComponent<AudioSource>();
        // One-shot clips still play on the hub's own source, in call order, with PlayCombo(1)
        // using ComboClip[1].
        Assert.Equal(new[] { hub.ComboClip[1], hub.IconClip, hub.StartClip, hub.FailClip, hub.btnSfx }, Host.OneShots(own));
        AudioSource cam = Camera.main.GetComponent<AudioSource>();
        hub.PlayBgm();
        // Background music plays on the camera source even with sound off.
        Assert.True(cam.isPlaying && cam.clip == hub.BackgroundMusic);
        hub.PlayBgm4();
        Assert.Same(hub.bgm4, cam.clip);
        hub.inGamePlaySound.Play();
        hub.lineIncreaseSound.Play();
        hub.StopInGamePlaySound();
        hub.StopLineIncreaseSound();
        Assert.False(hub.inGamePlaySound.isPlaying || hub.lineIncreaseSound.isPlaying);
        own.clip = new AudioClip();
        own.Play();
        hub.StopTimerSound();
        // StopTimerSound both stops the hub's own source and clears its clip.
        Assert.False(own.isPlaying || own.clip != null);
    }

    [Fact]
    public void BackButtonsAndEscapeLoadMainOrHopIn()
    {
        HBackManager back = new GameObject("BackManager").AddComponent<HBackManager>();
        Host.Frame();
        // Escape needs two frames to reach "Main".
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Host.Frame();
        Assert.Equal("Main", Scene());
        // OnBackBtnMainClick loads "HopIn", and OnBackBtnClick loads "Main".
        back.OnBackBtnMainClick();
        Host.Frame();
        Assert.Equal("HopIn", Scene());
        back.OnBackBtnClick();
        Host.Frame();
        Assert.Equal("Main", Scene());
    }
}
