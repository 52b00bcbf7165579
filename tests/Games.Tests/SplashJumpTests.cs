/*
 * Exercises a tap-to-bounce game scene that Build makes on a fresh host for each fact. The
 * constructor resets the host, turns off Service_pelvetec's editor flag so ad requests are logged,
 * seeds Unity's random generator, sorts log lines into exceptions, checked empty in Dispose, and
 * "Android" calls, then loads "JumpJump". Menu and game scripts sit on the camera and share its
 * AudioSource, while playerScript rides the player body and starts disabled. Play taps through the
 * menu, and Bounce fakes a landing on a pad and steps one frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SplashJumpTests : IDisposable
{
    /// <summary>
    /// android keeps "Android"-prefixed lines in order and errors keeps exception messages; other
    /// lines go to a discarded list.
    /// </summary>
    private readonly List<string> android = new List<string>(), errors = new List<string>();
    private GameObject cam, player, mainMenu, gameMenu, overMenu, backgame;
    private playerScript ps;
    private jtapToPlay tap;
    private followCamera follow;
    private choseLevel chose;
    private gameOver over;
    private jUI ui;
    private Rigidbody body;
    private AudioSource audio;

    public SplashJumpTests()
    {
        Host.Reset();
        Service_pelvetec.UnityEditor = false;
        // A fixed seed makes the random layout asserted below repeat from run to run.
        UnityEngine.Random.InitState(13);
        Application.logMessageReceived += (c, s, t) => (t == LogType.Exception ? errors : c.StartsWith("Android") ? android : new List<string>()).Add(c);
        Host.RegisterScene("JumpJump", Build);
        Host.LoadScene("JumpJump");
    }

    public void Dispose()
    {
        Assert.Empty(errors);
    }

    private static T Ui<T>(string name) where T : Component
    {
        return new GameObject(name, typeof(T)).GetComponent<T>();
    }

    private static Sprite[] Sprites()
    {
        return new[] { new Sprite(), new Sprite() };
    }

    private void Build()
    {
        new GameObject("EventSystem", typeof(EventSystem));
        // The splash prefab's Animator starts disabled, and it shares the "splash" tag with the
        // pads.
        GameObject splash = new GameObject("Splash", typeof(Animator), typeof(BoxCollider));
        splash.tag = "splash";
        splash.GetComponent<Animator>().enabled = false;
        // The ink prefab's first child holds the Renderer whose material colour a fact checks.
        GameObject ink = new GameObject("splashTexture");
        new GameObject("ink", typeof(Renderer)).transform.parent = ink.transform;
        cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(Service_pelvetec));
        cam.tag = "MainCamera";
        audio = cam.GetComponent<AudioSource>();
        mainMenu = new GameObject("mainMenu");
        gameMenu = new GameObject("gameMenu");
        overMenu = new GameObject("gameOverMenu");
        backgame = new GameObject("backgame");
        player = new GameObject("gameObje", typeof(Rigidbody), typeof(BoxCollider));
        body = player.GetComponent<Rigidbody>();
        ps = player.AddComponent<playerScript>();
        ps.enabled = false;
        ps.Splash = Host.AddAsset("Splash", splash);
        ps.splashTexture = Host.AddAsset("splashTexture", ink);
        ps.gameTexture = Host.AddAsset("gameTexture", new GameObject("gameTexture"));
        ps.coin = Host.AddAsset("coin", new GameObject("coin", typeof(BoxCollider)));
        ps.gameMenu = gameMenu;
        ps.gameOverMenu = overMenu;
        ps.score = Ui<Text>("score");
        ps.sounds = new[] { new AudioClip(), new AudioClip() };
        // Three starting pads at y -1 and z 0, 2 and 4, all named "forward"; the opening renames
        // the third, as TapLaunchesPlayerAndCameraFollows shows.
        for (int i = 0; i < 3; i++)
        {
            GameObject pad = new GameObject("forward", typeof(Animator), typeof(BoxCollider));
            pad.tag = "splash";
            pad.transform.position = new Vector3(0, -1, 2 * i);
            ps.spawnedObje.Add(pad);
        }
        tap = cam.AddComponent<jtapToPlay>();
        tap.randomState = true;
        tap.gameName = Ui<Text>("gameName");
        tap.sound = new AudioClip();
        tap.backgame = backgame;
        follow = cam.AddComponent<followCamera>();
        follow.gameObje = player;
        follow.enabled = false;
        chose = cam.AddComponent<choseLevel>();
        chose.textureMaterial = new Material();
        chose.splashMaterial = new Material();
        // Four level entries, each an Image with a "lock" child that choseLevel shows or hides.
        chose.level = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            chose.level[i] = new GameObject("level" + i, typeof(Image));
            new GameObject("lock").transform.parent = chose.level[i].transform;
        }
        // Only levels 0 and 2 get sprite pairs.
        chose.level0 = Sprites();
        chose.level2 = Sprites();
        over = cam.AddComponent<gameOver>();
        over.score = Ui<Text>("overScore");
        over.Hscore = Ui<Text>("highScore");
        ui = cam.AddComponent<jUI>();
        ui.lampObjes = new GameObject("lamp", typeof(Image));
        ui.turnbackObjes = new GameObject("turnback", typeof(Image));
        ui.gameObjeMate = new Material();
        ui.trailMate = new Material();
        ui.shopMeta = new Material();
        ui.gameObjeTextureMate = new Material();
        ui.splashText = Ui<Text>("splashText");
        ui.gameOverText = Ui<Text>("gameOverText");
        ui.score = ps.score;
        ui.lampSprite = Sprites();
        ui.turnbackSprite = Sprites();
        ui.VideoBtn = Ui<Button>("VideoBtn");
        ui.CommentBtn = Ui<Button>("CommentBtn");
        ui.backgame = backgame;
    }

    private static void Tap()
    {
        Host.PressMouseButton(0);
        Host.Frame();
    }

    /// <summary>
    /// The first frame finishes the opening, the tap starts the round and one more frame runs its
    /// first update.
    /// </summary>
    private void Play()
    {
        Host.Frame();
        Tap();
        Host.Frame();
    }

    private void Bounce(GameObject pad)
    {
        player.SendMessage("OnCollisionEnter", Host.Collision(pad.GetComponent<Collider>()));
        Host.Frame();
    }

    [Fact]
    public void OpeningHidesMenusAndPicksPalette()
    {
        // With VideoAppear 1 the video button shows and, CommentAppear being 0, the comment button
        // stays hidden; each button still logs its call with argument 1 when clicked.
        GlobalValue.VideoAppear = 1;
        Host.Frame();
        Assert.True(mainMenu.activeSelf && backgame.activeSelf && ui.VideoBtn.gameObject.activeSelf && !gameMenu.activeSelf && !overMenu.activeSelf && !ui.CommentBtn.gameObject.activeSelf);
        Assert.Equal(jgameManager.gameName, tap.gameName.text);
        // The palette is one of four, and both materials take its first colour.
        Assert.Contains(chose.mainColor, new[] { jgameManager.color0, jgameManager.color1, jgameManager.color2, jgameManager.color3 });
        Assert.All(new[] { chose.textureMaterial, chose.splashMaterial }, m => Assert.Equal((Color)chose.mainColor[0], m.GetColor("_Color")));
        ui.VideoBtn.onClick.Invoke();
        ui.CommentBtn.onClick.Invoke();
        Assert.Equal(new[] { "Android: show_Inter_Video_Ad(1)", "Android: show_Comment(1)" }, android);
    }

    [Fact]
    public void TapLaunchesPlayerAndCameraFollows()
    {
        Host.Frame();
        // The camera opens 6.5 to one side, and the third pad is named "right" when it sits at
        // -6.5, otherwise "left".
        float x = cam.transform.position.x;
        Assert.Equal(6.5f, Mathf.Abs(x));
        Assert.Equal(x < 0 ? "right" : "left", ps.spawnedObje[2].name);
        // A tap over a UI element does not start the round.
        Host.SetPointerOverUI(ui.VideoBtn.gameObject);
        Tap();
        Assert.True(tap.enabled && !ps.enabled && mainMenu.activeSelf);
        Host.SetPointerOverUI(null);
        Play();
        Assert.Equal(new Vector3(0, 12, 0), body.velocity);
        Assert.Equal(new[] { tap.sound }, Host.OneShots(audio));
        Assert.True(gameMenu.activeSelf && ps.enabled && follow.enabled && !mainMenu.activeSelf && !backgame.activeSelf && !tap.enabled);
        // The camera keeps offset (x, 4, -6.5) from the player: a player at (1, 3, 2) puts it at
        // (1 + x, 7, -4.5).
        player.transform.position = new Vector3(1, 3, 2);
        Host.Frame();
        Assert.Equal(new Vector3(1 + x, 7, -4.5f), cam.transform.position);
    }

    [Fact]
    public void SplashPadScoresOnlyWhilePlaying()
    {
        // A bounce while playing turns the player -90 about y, scores 1, plays sounds[0] after the
        // tap sound, starts the pad's "splash" state, leaves ink 0.4 below the pad in colour
        // mainColor[ps.ColorRandom] and tags the pad "destroy", removing it within 2 s.
        Play();
        GameObject pad = ps.spawnedObje[0];
        Bounce(pad);
        Assert.Equal(Quaternion.Euler(0, -90, 0), player.transform.localRotation);
        Assert.Equal("1", ps.score.text);
        Assert.Equal(ps.sounds[0], Host.OneShots(audio)[1]);
        Assert.True(pad.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("splash"));
        Transform ink = GameObject.Find("splashTexture(Clone)").transform;
        Assert.Equal(new Vector3(0, -1.4f, 0), ink.position);
        Assert.Equal((Color)chose.mainColor[ps.ColorRandom], ink.GetChild(0).GetComponent<Renderer>().material.GetColor("_Color"));
        Assert.Equal("destroy", pad.tag);
        Host.Frame(2f);
        Assert.True(pad == null);
        // With playerScript disabled a bounce adds no score.
        ps.enabled = false;
        Bounce(ps.spawnedObje[1]);
        Assert.Equal("1", ps.score.text);
    }

    [Fact]
    public void OneDropPerBounceAndPadsNeverTurnBack()
    {
        Play();
        // After a bounce one tap drops the player at 12 down and 3.5 forward, sets time scale to
        // 1.2 and plays sounds[1]; a second tap before the next bounce leaves velocity at zero.
        Bounce(ps.spawnedObje[0]);
        Tap();
        Assert.Equal(new Vector3(0, -12, 3.5f), body.velocity);
        Assert.Equal(1.2f, Time.timeScale);
        Assert.Equal(ps.sounds[1], Host.OneShots(audio)[2]);
        body.velocity = Vector3.zero;
        Tap();
        Assert.Equal(Vector3.zero, body.velocity);
        // The direction each pad name stands for; "right" is -Vector3.left, that is +x.
        var way = new Dictionary<string, Vector3> { ["forward"] = Vector3.forward, ["back"] = -Vector3.forward, ["right"] = -Vector3.left, ["left"] = Vector3.left };
        int drop = 0;
        // Pads 3 to 12 each lie 1.6 to 2.3 units from the previous one along its direction, never
        // point straight back, start in "splashDown", and a bounce on each sends the player 3.5
        // along its direction and 12 up.
        for (int n = 3; n < 13; n++)
        {
            GameObject last = ps.spawnedObje[n - 1], pad = ps.spawnedObje[n];
            Vector3 step = pad.transform.position - last.transform.position;
            float space = step.x * way[last.name].x + step.z * way[last.name].z;
            Assert.InRange(space, 1.6f, 2.3f);
            Assert.Equal(space * way[last.name], step);
            Assert.NotEqual(Vector3.zero, way[pad.name] + way[last.name]);
            Animator animator = pad.GetComponent<Animator>();
            Assert.True(animator.enabled && animator.GetCurrentAnimatorStateInfo(0).IsName("splashDown"));
            float scale = pad.transform.localScale.x;
            // drop takes n - 2 only at the first pad scaled below 0.7 and keeps it; pads before it
            // must be 0.7 and pads from it on 0.65.
            drop = drop == 0 && scale < 0.7f ? n - 2 : drop;
            Assert.Equal(drop == 0 ? 0.7f : 0.65f, scale, 4);
            Bounce(pad);
            Assert.Equal(way[pad.name] * 3.5f + Vector3.up * 12, body.velocity);
        }
        // The shrink must start between drop values 5 and 8, and maxRan ends at 2.2.
        Assert.InRange(drop, 5, 8);
        Assert.Equal(2.2f, ps.maxRan, 4);
    }

    [Fact]
    public void CoinOnNewPadIsCollected()
    {
        // Bounces through pads until a coin appears, at most 60 times; the coin sits at y -0.4
        // over the newest pad's x and z, and a trigger contact destroys it and stores 1 total
        // coin.
        Play();
        int n = 0;
        while (GameObject.Find("coin") == null && n < 60)
        {
            Bounce(ps.spawnedObje[n++]);
        }
        GameObject coin = GameObject.Find("coin"), pad = ps.spawnedObje[ps.spawnedObje.Count - 1];
        Assert.Equal(new Vector3(pad.transform.position.x, -0.4f, pad.transform.position.z), coin.transform.position);
        player.SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
        Host.Frame();
        Assert.True(coin == null && PlayerPrefs.GetInt("totalCoins") == 1);
    }

    [Fact]
    public void FallShowsScoresKeepsBestAndAsksForAdOutsideEditor()
    {
        // Two bounces beat the stored best of 1; falling to y -1 destroys the player, ends the
        // round, leaves the game texture 0.4 under the fall point, shows 2/2 and logs one
        // interstitial request.
        PlayerPrefs.SetInt("highScore", 1);
        Play();
        Bounce(ps.spawnedObje[0]);
        Bounce(ps.spawnedObje[1]);
        player.transform.position = new Vector3(1, -1, 2);
        Host.Frame();
        Assert.True(player == null && overMenu.activeSelf && !follow.enabled && !gameMenu.activeSelf);
        Assert.Equal(new Vector3(1, -1.4f, 2), GameObject.Find("gameTexture(Clone)").transform.position);
        Assert.Equal("2/2", over.score.text + "/" + over.Hscore.text);
        Assert.Equal(new[] { "Android: show_Inter_Ad()" }, android);
        // In editor mode a repeat game over with score 1 shows 1/2, keeps the best and logs no new
        // ad.
        Service_pelvetec.UnityEditor = true;
        PlayerPrefs.SetInt("score", 1);
        over.gameOverVoid();
        Assert.Equal("1/2", over.score.text + "/" + over.Hscore.text);
        Assert.Single(android);
    }

    [Fact]
    public void UnlockedLevelsShowSprites()
    {
        // Level 2 is unlocked and selected: level 0 shows its first sprite and level 2 its second;
        // unlocked levels are tagged "level" with the lock hidden, locked ones stay Untagged with
        // it shown.
        PlayerPrefs.SetInt("level2", 1);
        PlayerPrefs.SetInt("levelSelect", 2);
        Host.Frame();
        Assert.Same(chose.level0[0], chose.level[0].GetComponent<Image>().sprite);
        Assert.Same(chose.level2[1], chose.level[2].GetComponent<Image>().sprite);
        Assert.Equal(new[] { "level False", "Untagged True", "level False", "Untagged True" }, Array.ConvertAll(chose.level, l => l.tag + " " + l.transform.GetChild(0).gameObject.activeSelf));
    }

    [Fact]
    public void ThemeSoundAdsAndSceneButtons()
    {
        // sound 1 mutes the shared AudioSource, and an ads count equal to jgameManager.adShow
        // resets to 0; the light theme gives a white background and a black player material.
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetInt("ads", jgameManager.adShow);
        Host.Frame();
        Assert.Equal(Color.white, Camera.main.backgroundColor);
        Assert.Equal(Color.black, ui.gameObjeMate.GetColor("_Color"));
        Assert.Same(ui.turnbackSprite[1], ui.turnbackObjes.GetComponent<Image>().sprite);
        Assert.True(audio.mute && PlayerPrefs.GetInt("ads") == 0);
        // lamp switches to the dark theme: black background, white trail and score, and the second
        // lamp sprite.
        ui.lamp();
        Host.Frame();
        Assert.Equal(Color.black, Camera.main.backgroundColor);
        Assert.Equal(Color.white, ui.trailMate.GetColor("_Color"));
        Assert.Equal(Color.white, ui.score.color);
        Assert.Same(ui.lampSprite[1], ui.lampObjes.GetComponent<Image>().sprite);
        jUI old = ui;
        // retry reloads the scene, destroying the old jUI and counting ads up to 1; the
        // back-to-menu button also reloads JumpJump, and turnback loads "Main".
        ui.retry();
        Host.Frame();
        Assert.True(old == null && PlayerPrefs.GetInt("ads") == 1);
        old = ui;
        ui.OnBackMenuBtnClick();
        Host.Frame();
        Assert.True(old == null && SceneManager.GetActiveScene().name == "JumpJump");
        ui.turnback();
        Host.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }
}
