/*
 * Drives a jelly-jumping game scene through xUnit facts on a scripted host. The constructor resets
 * the host and static counters, adds prefab assets and hands Build to Host.RegisterScene, so each
 * fact begins with Load or Play, which load the "Jelly" scene and step frames. Build attaches the
 * tap handler, character chooser, camera follow, spawner and service to the camera and wires them
 * to the menus, water, pod and texts, keeping references in fields that the facts inspect. Tap
 * turns a screen x into a mouse press and Land sends OnCollisionEnter, while Row, Sounds and
 * Velocity read back positions, one-shot clips and the spring body's speed.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JellyTests
{
    /// <summary>
    /// Gathers the condition string of each Unity log message; the facts search it for exception
    /// text and for the logged platform and Social calls.
    /// </summary>
    private readonly List<string> log = new List<string>();
    private readonly GameObject dead, coin;
    private readonly GameObject[] jellies = new GameObject[4];
    /// <summary>
    /// Four distinct clips let assertions tell sounds apart: the facts expect index 0 on a jump, 1
    /// on a landing, 2 on a coin and 3 when the water takes the jelly.
    /// </summary>
    private readonly AudioClip[] sounds = { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
    /// <summary>
    /// Passed to cameraFollow in Build; the facts read theme colours back from their "_LColor" and
    /// "_RimColor" properties.
    /// </summary>
    private readonly Material podMat = new Material(), jellyMat = new Material();
    private GameObject cam, waterGo, pod, mainMenu, gameMenu, gameOverMenu, backBtn, play, unlock, menuVideo, overVideo;
    private tapToPlay tap;
    private water wat;
    private cameraFollow follow;
    private spawnObjects spawn;
    private UI ui;

    public JellyTests()
    {
        // xUnit builds a new instance for each fact, so resetting here and zeroing the static
        // cameraFollow.count keeps earlier scenes, prefs and theme choices out; with count 0 the
        // opening asserts theme 0.
        Host.Reset();
        cameraFollow.count = 0;
        Application.logMessageReceived += (c, s, t) => log.Add(c);
        dead = Host.AddAsset("dead", Piece("dead", "particles", null));
        coin = Host.AddAsset("coin", Piece("coin", "coin", null, typeof(BoxCollider)));
        // The four character prefabs share tag "jellyCube" and a "springs" child; JellyCube starts
        // disabled and only the jelly chosen by startGame is asserted enabled.
        for (int i = 0; i < 4; i++)
        {
            jellies[i] = Jelly(Host.AddAsset("jelly" + i, Piece("jelly" + i, "jellyCube", "springs")));
            jellies[i].GetComponent<JellyCube>().enabled = false;
        }
        Host.RegisterScene("Jelly", Build);
    }

    /// <summary>
    /// Creates a tagged object with the given components and, when child is not null, one child
    /// with its own Rigidbody and BoxCollider, tagged with its own name; Coll and Velocity later
    /// reach that child as GetChild(0).
    /// </summary>
    private static GameObject Piece(string name, string tag, string child, params System.Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.tag = tag;
        if (child != null)
        {
            GameObject part = new GameObject(child, typeof(Rigidbody), typeof(BoxCollider));
            part.tag = child;
            part.transform.parent = go.transform;
        }
        return go;
    }

    /// <summary>
    /// Adds Rigidbody, BoxCollider and JellyCube, and points both particle slots at the "dead"
    /// prefab.
    /// </summary>
    private GameObject Jelly(GameObject go)
    {
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        JellyCube cube = go.AddComponent<JellyCube>();
        cube.jumpParticle = cube.collParticle = dead;
        return go;
    }

    /// <summary>
    /// Returns the existing object of that name or creates a new UI text, so Build creates the
    /// labels once and facts fetch the same Text by name.
    /// </summary>
    private static Text Text(string name)
    {
        return (GameObject.Find(name) ?? new GameObject(name, typeof(RectTransform), typeof(Text))).GetComponent<Text>();
    }

    /// <summary>
    /// Runs whenever "Jelly" loads and reassigns the fields, so after a load they point at that
    /// scene's objects.
    /// </summary>
    private void Build()
    {
        cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 2f, 0f);
        // Every game script sits on the camera object and shares its AudioSource, which the
        // settings fact expects muted after ui.sound and ui.music.
        tap = cam.AddComponent<tapToPlay>();
        choseChracter chooser = cam.AddComponent<choseChracter>();
        follow = cam.AddComponent<cameraFollow>();
        spawn = cam.AddComponent<spawnObjects>();
        Service_pelvetec service = cam.AddComponent<Service_pelvetec>();
        new GameObject("EventSystem", typeof(EventSystem));
        ui = new GameObject("Canvas").AddComponent<UI>();
        ui.soundSprites = new[] { new Sprite(), new Sprite() };
        ui.musicSprites = new[] { new Sprite(), new Sprite() };
        ui.soundBtn = new GameObject("soundBtn", typeof(Image), typeof(Button)).GetComponent<Button>();
        ui.musicBtn = new GameObject("musicBtn", typeof(Image), typeof(Button)).GetComponent<Button>();
        ui.GameOverVideoIsReward = overVideo = new GameObject("gameOverVideo");
        ui.MenuVideoIsReward = menuVideo = new GameObject("menuVideo");
        mainMenu = new GameObject("mainMenu");
        gameMenu = new GameObject("gameMenu");
        gameOverMenu = new GameObject("gameOverMenu");
        foreach (string name in new[] { "score", "bestScore", "gameOverScore", "coins", "characterPrice", "logoText" })
        {
            Text(name);
        }
        // The scene's starting jelly, placed at z 5.7 like the water and beside the first pod at z
        // 5.8, and given to water as its jellyCube.
        GameObject jelly = Jelly(Piece("jelly0", "jellyCube", "springs"));
        jelly.transform.position = new Vector3(0f, 0.535f, 5.7f);
        waterGo = new GameObject("water", typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider));
        waterGo.transform.position = new Vector3(0f, -6f, 5.7f);
        water w = wat = waterGo.AddComponent<water>();
        w.jellyCube = jelly;
        w.mainCamera = cam;
        w.deadParticles = tap.deadParticles = dead;
        w.sounds = sounds;
        w.service = ui.service = service;
        // The first pod is both tap's firstPod and the spawner's lastPod, so the first landing is
        // on a pod the spawner already holds.
        pod = Piece("pod", "Untagged", "podColl", typeof(Animator));
        pod.transform.position = new Vector3(0f, 2.6f, 5.8f);
        new GameObject("StartPod", typeof(BoxCollider));
        tap.firstPod = spawn.lastPod = pod;
        tap.backBtn = backBtn = new GameObject("backBtn");
        // The lock placeholder also carries the "jellyCube" tag, which is why Row lists
        // questionMark among the jellies.
        chooser.lockedCharacter = Host.AddAsset("questionMark", Piece("questionMark", "jellyCube", null, typeof(BoxCollider)));
        chooser.characterJelly = jellies;
        chooser.tapTopPlay = play = new GameObject("tapToPlay");
        chooser.unlockCharacter = unlock = new GameObject("unlockCharacter");
        follow.podMaterial = podMat;
        follow.jellyCubeMeterial = jellyMat;
        // Two pod prefabs with a "podColl" child; the facts seed Random so the spawned choice
        // repeats.
        spawn.pod1 = Host.AddAsset("pod1", Piece("pod1", "Untagged", "podColl", typeof(Animator)));
        spawn.pod2 = Host.AddAsset("pod2", Piece("pod2", "Untagged", "podColl", typeof(Animator)));
        spawn.walls = Host.AddAsset("walls", new GameObject("walls"));
        spawn.lastWalls = new GameObject("walls");
        spawn.coin = coin;
    }

    /// <summary>
    /// Loads the scene and steps one frame so start-up code has run before any assertion.
    /// </summary>
    private void Load()
    {
        Host.LoadScene("Jelly");
        Host.Frame();
    }

    /// <summary>
    /// Starts a round from the menu and returns the tagged jelly after a frame; by then only the
    /// chosen jelly keeps that tag, as StartGameTakesTheCentredJelly checks with Row.
    /// </summary>
    private GameObject Play()
    {
        Load();
        tap.startGame();
        Host.Frame();
        return GameObject.FindGameObjectWithTag("jellyCube");
    }

    // Screen x 540 + 192 x taps world x on the jellies' row.
    private static void Tap(float x)
    {
        Host.SetMousePosition(new Vector3(x, 700f, 0f));
        Host.PressMouseButton(0);
        Host.Frame();
    }

    /// <summary>
    /// Lists each "jellyCube"-tagged object as name:x with "(Clone)" removed and invariant-culture
    /// numbers, in the order FindGameObjectsWithTag returns them, e.g. "jelly0:-1.5 questionMark:0"
    /// after one left shift.
    /// </summary>
    private static string Row()
    {
        return string.Join(" ", System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("jellyCube"), go => go.name.Replace("(Clone)", "") + ":" + go.transform.position.x.ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Fakes a landing by sending OnCollisionEnter with a collision against the target's collider,
    /// without moving the player.
    /// </summary>
    private static void Land(GameObject player, GameObject on)
    {
        player.SendMessage("OnCollisionEnter", Host.Collision(on.GetComponent<Collider>()));
    }

    /// <summary>
    /// The "podColl" child made by Piece; a landing retags it "oldPodColl".
    /// </summary>
    private static GameObject Coll(GameObject pod)
    {
        return pod.transform.GetChild(0).gameObject;
    }

    private IReadOnlyList<AudioClip> Sounds()
    {
        return Host.OneShots(waterGo.GetComponent<AudioSource>());
    }

    /// <summary>
    /// Reads the spring child's body rather than the root, because the jump and landing assertions
    /// check velocity there.
    /// </summary>
    private static Vector3 Velocity(GameObject go)
    {
        return go.transform.GetChild(0).GetComponent<Rigidbody>().velocity;
    }

    [Fact]
    public void OpeningFreezesPlayInTheme0()
    {
        // With no saved character the row is jelly0 centred and the lock at 1.5, and the coin
        // label shows the stored total.
        PlayerPrefs.SetInt("totalCoins", 40);
        Load();
        JellyCube w0 = GameObject.Find("jelly0").GetComponent<JellyCube>();
        Assert.True(mainMenu.activeSelf && !gameMenu.activeSelf && !gameOverMenu.activeSelf);
        Assert.False(w0.enabled || wat.enabled || pod.GetComponent<Animator>().enabled);
        Assert.Equal("40", Text("coins").text);
        // Camera, fog, jelly and pod colours must all come from index 0 of the gameManager tables
        // while cameraFollow.count is 0; the coin text is grey.
        Assert.Equal(
            new[] { gameManager.cameraColor[0], gameManager.fogColor[0], gameManager.jellyCubeColor[0], gameManager.podsColor[0], new Color32(99, 99, 99, 255) },
            new Color32[] { cam.GetComponent<Camera>().backgroundColor, RenderSettings.fogColor, jellyMat.GetColor("_LColor"), podMat.GetColor("_RimColor"), Text("coins").color });
        Assert.Equal("jelly0:0 questionMark:1.5", Row());
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void OpeningCentresTheSavedJellyInARandomTheme()
    {
        // Count 1 makes the opening choose a random theme, read back through follow.colorRandom; a
        // saved "character" of 3 shows jelly0 to jelly3 with no lock, and the saved jelly2 is
        // centred, so the row runs from -3 to 1.5.
        cameraFollow.count = 1;
        PlayerPrefs.SetInt("character", 3);
        PlayerPrefs.SetString("chosenCharacter", "jelly2(Clone)");
        Load();
        Assert.Equal("jelly0:-3 jelly1:-1.5 jelly2:0 jelly3:1.5", Row());
        Assert.Equal(gameManager.cameraColor[follow.colorRandom], (Color32)cam.GetComponent<Camera>().backgroundColor);
    }

    [Fact]
    public void CarouselShiftsSelectsAndBuys()
    {
        PlayerPrefs.SetInt("totalCoins", 130);
        Load();
        // At 192 pixels per unit, 828 taps x 1.5 and 252 taps x -1.5; a side tap shifts the row
        // 1.5 toward it, and the centre tap on the lock buys the next jelly, 130 - 100 = 30 coins,
        // placing jelly1 at the centre and the lock at 1.5.
        Tap(828f);
        Assert.Equal("jelly0:-1.5 questionMark:0", Row());
        Assert.True(unlock.activeSelf && !play.activeSelf);
        Tap(540f);
        Assert.Equal("30", Text("coins").text);
        Assert.Equal("jelly0:-1.5 questionMark:1.5 jelly1:0", Row());
        Assert.True(play.activeSelf && !unlock.activeSelf);
        Tap(252f);
        Assert.Equal("jelly0:0 questionMark:3 jelly1:1.5", Row());
        // Two left shifts from jelly0:0 give jelly0 -3, lock 0, jelly1 -1.5; a centre tap on the
        // lock with 30 coins changes nothing, and the saved choice ends as jelly0.
        Tap(540f);
        Tap(828f);
        Tap(828f);
        Tap(540f);
        Assert.Equal("jelly0:-3 questionMark:0 jelly1:-1.5", Row());
        Assert.Equal("jelly0", PlayerPrefs.GetString("chosenCharacter"));
    }

    [Fact]
    public void StartGameTakesTheCentredJelly()
    {
        // Fixes Unity's random sequence so the round started below repeats from run to run.
        Random.InitState(33);
        PlayerPrefs.SetInt("character", 1);
        Load();
        // Two left shifts centre the lock; startGame with the lock centred leaves the menu row in
        // place, and one right shift then centres jelly1.
        Tap(828f);
        Tap(828f);
        tap.startGame();
        Host.Frame();
        Assert.Equal("jelly0:-3 jelly1:-1.5 questionMark:0", Row());
        Tap(252f);
        // Cleared so that only calls made during this startGame are compared at the end.
        log.Clear();
        tap.startGame();
        // Found before the frame so the Same check proves the water gets the very jelly that was
        // centred.
        GameObject chosen = GameObject.Find("jelly1(Clone)");
        Host.Frame();
        Assert.Same(chosen, wat.jellyCube);
        Assert.True(chosen.GetComponent<JellyCube>().enabled && wat.enabled && pod.GetComponent<Animator>().enabled && gameMenu.activeSelf);
        Assert.False(mainMenu.activeSelf || backBtn.activeSelf || cam.GetComponent<choseChracter>().enabled);
        Assert.Equal(gameManager.jellyCubeColor[0], (Color32)Text("score").color);
        Assert.Equal("jelly1(Clone)", PlayerPrefs.GetString("chosenCharacter"));
        Assert.Equal("jelly1:0", Row());
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("particles").Length);
        Assert.Equal(new[] { "Android: get_Video_Appear()", "Android: get_Comment_Appear()" }, log.FindAll(l => l.EndsWith("Appear()")));
    }

    [Fact]
    public void TapJumpsOnceAndANewPodScores()
    {
        // With this seed the landing spawns pod2 at y 5.2, twice the first pod's 2.6, and a coin
        // at y 10.9.
        Random.InitState(33);
        GameObject player = Play();
        // A second tap before landing adds no speed or clip, so one jump sound plays; landing on a
        // new pod zeroes the spring velocity, scores 1 and retags its collider "oldPodColl".
        Tap(0f);
        Assert.Equal(new Vector3(0f, 17f, 0f), Velocity(player));
        Tap(0f);
        Land(player, Coll(pod));
        Assert.Equal(Vector3.zero, Velocity(player));
        Assert.Equal("1", Text("score").text);
        Assert.Equal("oldPodColl", Coll(pod).tag);
        Assert.Equal(new[] { sounds[0], sounds[1] }, Sounds());
        Assert.Equal(10.9f, GameObject.FindGameObjectWithTag("coin").transform.position.y, 3);
        // After 0.35 s the camera has risen from y 2 to 2.1; after another 0.35 s the new pod is
        // in place and follow.yPos is 4.4.
        Host.Frame(0.35f);
        Assert.Equal(2.1f, cam.transform.position.y, 3);
        Host.Frame(0.35f);
        Assert.Equal("pod2(Clone)", spawn.lastPod.name);
        Assert.Equal(5.2f, spawn.lastPod.transform.position.y, 3);
        Assert.Equal(4.4f, follow.yPos, 3);
    }

    [Fact]
    public void OldPodsOnlyStopAndThirdPodsAddWalls()
    {
        // Three landings on the newest pod, 0.7 s apart, spawn three pods; the third brings the
        // walls to y 15.
        GameObject player = Play();
        for (int i = 0; i < 3; i++)
        {
            Land(player, Coll(spawn.lastPod));
            Host.Frame(0.7f);
        }
        Host.Frame();
        Assert.Equal(15f, spawn.lastWalls.transform.position.y);
        GameObject last = spawn.lastPod;
        // Landing on StartPod restores the jump, so the next tap jumps at 17 again, but landing on
        // the already scored first pod neither spawns nor scores: lastPod and the saved score of 3
        // stay.
        Tap(0f);
        Land(player, GameObject.Find("StartPod"));
        Tap(0f);
        Assert.Equal(17f, Velocity(player).y);
        Land(player, Coll(pod));
        Host.Frame(1f);
        Assert.Same(last, spawn.lastPod);
        Assert.Equal(3, PlayerPrefs.GetInt("score"));
        Assert.Equal(Vector3.zero, Velocity(player));
    }

    [Fact]
    public void CoinAddsToTotalCoins()
    {
        PlayerPrefs.SetInt("totalCoins", 40);
        GameObject player = Play();
        // A coin entered as a trigger adds 10 to the stored 40, is destroyed and plays clip 2.
        GameObject c = Object.Instantiate(coin);
        player.SendMessage("OnTriggerEnter", c.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal("50", Text("coins").text);
        Assert.True(c == null);
        Assert.Equal(new[] { sounds[2] }, Sounds());
    }

    [Fact]
    public void WaterEndsTheGame()
    {
        GameObject player = Play();
        Land(player, Coll(pod));
        // Lifted to y -1, the water moves up at 1.25; its collision with the jelly destroys it,
        // stops the camera, plays the death clip and shows game over with both scores at 1.
        waterGo.transform.position = new Vector3(0f, -1f, 5.7f);
        Host.Frame();
        Assert.Equal(new Vector3(0f, 1.25f, 0f), waterGo.GetComponent<Rigidbody>().velocity);
        waterGo.SendMessage("OnCollisionEnter", Host.Collision(player.GetComponent<Collider>()));
        Host.Frame();
        Assert.True(player == null);
        Assert.False(follow.cameraActive);
        Assert.Equal(new[] { sounds[1], sounds[3] }, Sounds());
        Assert.Contains("Android: show_Inter_Ad()", log);
        Assert.True(gameOverMenu.activeSelf && backBtn.activeSelf && !gameMenu.activeSelf);
        Assert.Equal("1", Text("gameOverScore").text);
        Assert.Equal("1", Text("bestScore").text);
        // Writing a higher score after game over and stepping a frame leaves highScore at the
        // round's 1.
        PlayerPrefs.SetInt("score", 9);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void SettingsLinksRetryAndBack()
    {
        // The stored highScore of 7 is what leader reports; rate, leader and OnVideoIsReward are
        // checked by their log lines, and the reward hides both video buttons.
        PlayerPrefs.SetInt("highScore", 7);
        Load();
        Assert.Equal("100", Text("characterPrice").text);
        Assert.Equal(gameManager.gameName, Text("logoText").text);
        ui.sound();
        ui.music();
        Host.Frame();
        Assert.True(waterGo.GetComponent<AudioSource>().mute && cam.GetComponent<AudioSource>().mute);
        Assert.Same(ui.soundSprites[1], ui.soundBtn.GetComponent<Image>().sprite);
        ui.rate();
        ui.leader();
        ui.OnVideoIsReward();
        Assert.Contains("Application: OpenURL(" + gameManager.rateUrl + ")", log);
        Assert.Contains("Social: ReportScore(7, " + gameManager.leaderBoardId + ")", log);
        Assert.Contains("Social: ShowLeaderboardUI()", log);
        Assert.Contains("Android: show_Inter_Video_Ad(11)", log);
        Assert.False(menuVideo.activeSelf || overVideo.activeSelf);
        // retry bumps showAd from 4 to 5 at once; after the reload frame it reads 0 and, with
        // VideoAppear 1, both video buttons show again.
        PlayerPrefs.SetInt("showAd", 4);
        GlobalValue.VideoAppear = 1;
        ui.retry();
        Assert.Equal(5, PlayerPrefs.GetInt("showAd"));
        Assert.Equal(new[] { "Android: get_Video_Appear()", "Android: get_Comment_Appear()" }, log.FindAll(l => l.EndsWith("Appear()")));
        Host.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("showAd"));
        Assert.True(menuVideo.activeSelf && overVideo.activeSelf);
        ui.OnBackMainBtnClick();
        Host.Frame();
        Assert.Equal("MainUI", SceneManager.GetActiveScene().name);
    }
}
