/*
 * Drives the HopIn game through a scripted scene and checks its play, scoring, menus, character
 * choice and world looping. The constructor resets Host, builds three character prefabs and
 * registers Build as the factory for the "HopIn" scene. Each test calls Open, which loads that
 * scene so Build runs and one frame passes. The test then acts through helpers that send trigger
 * messages to the current player, step frames, and read back labels, positions and one-shot
 * sounds. Fields such as menu, looper, container and slots are reassigned on every Build, so after
 * a reload they refer to the new scene's objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HopIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HopInTests : IDisposable
{
    /// <summary>
    /// Ring-part name that Part looks up by exact match; Build names one ring part with this same
    /// constant, so the two always agree.
    /// </summary>
    private const string Down = "\u0421irclePartDown";
    /// <summary>
    /// Character order used by Build for panel slots and sprites; the Shown assertions expect the
    /// character container in the same order (0 MovedEye, 1 Ball, 2 Frog).
    /// </summary>
    private static readonly string[] Names = { "MovedEye", "Ball", "Frog" };
    /// <summary>
    /// The palette handed to ColorCtrl; tests compare painted sprites against these, with Colors[0]
    /// expected when the scene opens.
    /// </summary>
    private static readonly Color32[] Colors = { new Color32(200, 40, 40, 255), new Color32(40, 200, 40, 255) };
    /// <summary>
    /// Every log message of the test, appended by the handler registered in the constructor.
    /// </summary>
    private readonly List<string> logs = new List<string>();
    private readonly List<GameObject> slots = new List<GameObject>();
    private GameObject cam, hurts, loop, edge, container;
    private Transform[] scenery;
    private Collider2D ground;
    private QMenuManager menu;
    private Looper looper;

    public HopInTests()
    {
        Host.Reset();
        // False here, so the default run takes the path that logs "Android: ..." calls; the
        // later-launch test sets it true and expects none.
        Service_pelvetec.UnityEditor = false;
        // Exceptions get an "Exception: " prefix that Dispose searches for; other messages are
        // kept as they are so Android calls can be matched by prefix.
        Application.logMessageReceived += (text, stack, type) => logs.Add(type == LogType.Exception ? "Exception: " + text : text);
        foreach (string name in Names)
        {
            // For Ball and Frog the components go on the root. MovedEye gets a Body child that
            // carries them, plus an EyeContainer sibling, so Ball returns the object named "Body"
            // when MovedEye is the player.
            GameObject root = new GameObject(name), body = root, eyes = null;
            if (name == "MovedEye")
            {
                body = Child("Body", root);
                eyes = Child("EyeContainer", root);
                // Builds EyeContainer > Eye > EyeIn and offsets the Eye object (EyeIn's parent)
                // slightly right, up and toward the camera.
                Child("EyeIn", Child("Eye", eyes)).transform.parent.localPosition = new Vector3(0.1f, 0.1f, -0.1f);
            }
            Host.AddAsset("Prefab/Characters/" + name, root);
            Array.ForEach(new[] { typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AudioSource), typeof(Animator) }, type => body.AddComponent(type));
            QMovePlayer move = body.AddComponent<QMovePlayer>();
            // A hop is expected to put exactly these values on the Rigidbody2D, checked as (2, 5)
            // after Space.
            move.velocityX = 2f;
            move.velocityY = 5f;
            if (eyes != null)
            {
                Eye eye = body.AddComponent<Eye>();
                // Left disabled on the prefab; the opening test expects it enabled once MovedEye
                // becomes the player.
                eye.enabled = false;
                eye.eyeContainer = eyes.transform;
                // eye is EyeContainer's first child and eyeIn is Eye's first child, matching the
                // hierarchy built above.
                eye.eye = eyes.transform.GetChild(0);
                eye.eyeIn = eye.eye.GetChild(0);
                eye.stepAngle = 90f;
            }
        }
        // Every load of "HopIn" runs Build, including the reload started by OnReStartPlay.
        Host.RegisterScene("HopIn", Build);
    }

    [Fact]
    public void OpeningPlacesMovedEyeAndPaintsTheWorld()
    {
        Open();
        // A fresh run is expected to count one session, turn sound on, mark MovedEye earned and
        // enable its Eye script.
        Assert.True(PlayerPrefs.GetInt("SessionCount") == 1 && PlayerPrefsX.GetBool("IsSoundOn") && PlayerPrefsX.GetBool("IsEarnedMovedEye") && Ball.GetComponent<Eye>().enabled);
        Assert.Equal(new[] { true, false, false }, Shown());
        // Six line tiles 5 apart, three vertical bars and three rings 6 apart; Xs sorts the
        // values, so list order does not matter.
        Assert.Equal(new float[] { 0, 5, 10, 15, 20, 25 }, Xs(looper.ListLines));
        Assert.Equal(new[] { 7.5f, 13.5f, 19.5f }, Xs(looper.ListLinesVertical));
        Assert.Equal(new[] { 5f, 11f, 17f }, Xs(looper.ListCircles));
        // Paint reads each item's first child, so for a ring this is its first part.
        Assert.All(looper.ListLines.Concat(looper.ListCircles), t => Assert.Equal(Colors[0], Paint(t)));
        Assert.True(menu.panelGamePlay.activeSelf && menu.tapToJump.activeSelf && !menu.panelEnd.activeSelf && !menu.comment.activeSelf && !menu.video.activeSelf && !menu.HopInVideoIsReward.activeSelf);
        // With nothing stored, the in-game best label shows 0.
        Assert.Equal("最高分:0", Label(menu.bestScoreGame));
    }

    [Fact]
    public void SpaceHopsAndTheEyeBlinksThenTurns()
    {
        Open();
        GameObject ball = Ball;
        Transform eyes = ball.GetComponent<Eye>().eyeContainer;
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        // A touch in the Moved phase must not launch the player: the body stays kinematic.
        Host.Touch(TouchPhase.Moved);
        Host.Frame();
        Assert.True(body.isKinematic);
        Hop();
        Assert.Equal(new Vector2(2f, 5f), body.velocity);
        // The hop also hides tapToJump and the eye container.
        Assert.False(body.isKinematic || menu.tapToJump.activeSelf || eyes.gameObject.activeSelf);
        Assert.Equal("soundHop", Shots(ball));
        Assert.True(ball.GetComponent<Animator>().GetBool("IsHop"));
        Host.Frame();
        // IsHop stays set for only the hop frame.
        Assert.False(ball.GetComponent<Animator>().GetBool("IsHop"));
        Run(1f);
        // A hidden container yields 0, which is outside the range, so this also requires the eyes
        // to be shown again after the hop hid them.
        Assert.InRange(eyes.gameObject.activeSelf ? eyes.eulerAngles.z : 0f, 270f, 359.9f);
        Assert.InRange(ball.transform.eulerAngles.z, 325.5f, 326.5f);
    }

    [Fact]
    public void RingsScoreTwoDownAndThreeUpFadeAndSaveTheBest()
    {
        Open();
        // Captured before scoring. Build places it at local y 3, and after the half-second run it
        // is expected above that.
        Transform up = looper.ListLinesVertical[0].GetChild(0);
        // Entering above and then below the first ring is a downward pass worth 2.
        Hit(Part(0, "AboveCircle"));
        Hit(Part(0, "UnderCircle"));
        Assert.Equal("2", Label(menu.score));
        Assert.True(looper.ListCircles[0].GetComponent<Animator>().GetBool("IsToTransparent"));
        // After half a second BestScore is 2 and imgBestScore replaces the in-game best label.
        Run(0.5f);
        Assert.True(PlayerPrefs.GetInt("BestScore") == 2 && menu.imgBestScore.activeSelf && !menu.bestScoreGame.activeSelf && up.localPosition.y > 3f);
        Assert.Equal("soundInCircle soundNewRecord", Shots(Ball));
        // The first ring's down part hides after the pass and shows again two seconds later.
        Assert.False(Part(0, Down).activeSelf);
        Run(2f);
        Assert.True(Part(0, Down).activeSelf);
        // Giving the second ring's down part the second colour lets the test check that passing
        // through this ring repaints the lines with it.
        Part(1, Down).GetComponent<SpriteRenderer>().color = Colors[1];
        // Below then above is an upward pass; with the best ending at 5 after 2, it is worth 3.
        Hit(Part(1, "UnderCircle"));
        Hit(Part(1, "AboveCircle"));
        Assert.Equal(Colors[1], Paint(looper.ListLines[0]));
        // A lone AboveCircle hit on the third ring is expected to leave the best at 5 and add no
        // sound.
        Hit(Part(2, "AboveCircle"));
        Run(0.5f);
        Assert.Equal(5, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("soundInCircle soundNewRecord soundInCircle", Shots(Ball));
    }

    [Fact]
    public void AnAcornGivesAPointAndAStoredAcorn()
    {
        Open();
        // Pick shows the first acorn and triggers it; afterwards it is hidden, and both score and
        // acorn counter read 1.
        Assert.False(Pick().activeSelf);
        Assert.Equal("soundAcornPickup", Shots(Ball));
        Assert.Equal("1 1", Label(menu.score) + " " + Label(menu.acornQty));
    }

    [Fact]
    public void HittingALineEndsTheGameAndUnlocks()
    {
        // 250 stored acorns plus the one picked up give the 251 shown at the end. Unlocking Frog
        // then leaves 51, a cost of 200.
        PlayerPrefs.SetInt("acorns", 250);
        Open();
        GameObject ball = Ball;
        Pick();
        Run(0.5f);
        // Collision with the ground tile's collider, sent as a message instead of through physics.
        ball.SendMessage("OnCollisionEnter2D", Host.Collision2D(ground));
        Assert.False(ball.GetComponent<SpriteRenderer>().enabled || ball.GetComponent<Eye>().eyeContainer.gameObject.activeSelf);
        Assert.All(looper.ListCircles, r => Assert.True(r.GetComponent<Animator>().GetBool("IsScaleDown")));
        Assert.All(Acorns(), a => Assert.False(a.activeSelf));
        Assert.True(hurts.GetComponent<SpriteRenderer>().enabled && hurts.GetComponent<Animator>().GetBool("IsHurt") && menu.panelEnd.activeSelf && menu.bestScoreEnd.GetComponent<Animator>().GetBool("IsNewBest"));
        Assert.Equal("最高分: 1 251/100", Label(menu.bestScoreEnd) + " " + Label(menu.acornQtyEnd));
        Assert.True(PlayerPrefsX.GetBool("IsEarnedFrog") && PlayerPrefs.GetInt("acorns") == 51);
        // With UnityEditor false, exactly one interstitial request is logged.
        Assert.Equal(new[] { "Android: show_Inter_Ad()" }, logs.Where(l => l.StartsWith("Android")));
        Host.Frame();
        // On the frame after the crash the camera is expected away from its starting y of 0.
        Assert.NotEqual(0f, cam.transform.position.y);
    }

    [Fact]
    public void ALaterLaunchKeepsChoicesAndTheEdgeEndsWithoutAd()
    {
        Service_pelvetec.UnityEditor = true;
        // A later session with Ball stored and 150 acorns; comment and video buttons appear
        // because both Appear values are 1.
        PlayerPrefs.SetInt("SessionCount", 4);
        PlayerPrefs.SetString("SelectedCharacter", "Ball");
        PlayerPrefs.SetInt("acorns", 150);
        GlobalValue.CommentAppear = GlobalValue.VideoAppear = 1;
        Open();
        Assert.Equal(new[] { false, true, false }, Shown());
        // Sound stays off on this launch: IsSoundOn was never stored as true.
        Assert.True(menu.comment.activeSelf && menu.video.activeSelf && menu.HopInVideoIsReward.activeSelf && !PlayerPrefsX.GetBool("IsSoundOn"));
        Hit(edge);
        // The hop after touching the edge plays only soundGameOver, with no soundHop.
        Hop();
        Assert.Equal("soundGameOver", Shots(Ball));
        // Frog is unlocked here too, taking 150 down to 50; the new-best animator stays disabled.
        Assert.True(menu.panelEnd.activeSelf && PlayerPrefsX.GetBool("IsEarnedFrog") && PlayerPrefs.GetInt("acorns") == 50 && !menu.bestScoreEnd.GetComponent<Animator>().enabled);
        Assert.DoesNotContain(logs, l => l.StartsWith("Android"));
    }

    [Fact]
    public void BtnPlayRestartsAndTheCameraFollowsAgain()
    {
        Open();
        GameObject ball = Ball;
        ball.transform.position = new Vector3(3f, 2f, -0.43f);
        Host.Frame();
        Hit(edge);
        Run(0.5f);
        menu.BtnPlay();
        Assert.True(menu.panelGamePlay.activeSelf && menu.tapToJump.activeSelf && Label(menu.score) == "0" && ball.GetComponent<SpriteRenderer>().enabled && ball.GetComponent<Eye>().eyeContainer.gameObject.activeSelf);
        // The ball was at (3, 2) before the crash; after BtnPlay only its y is reset, to 1.
        Assert.Equal(new Vector3(3f, 1f, -0.43f), ball.transform.position);
        // The vertical bars come back 4 further on than the opening 7.5, 13.5, 19.5.
        Assert.Equal(new[] { 11.5f, 17.5f, 23.5f }, Xs(looper.ListLinesVertical));
        ball.transform.position = new Vector3(6f, 1f, -0.43f);
        Host.Frame();
        // The camera follows one unit ahead of the ball in x (6 to 7), at y 0 and z -10.
        Assert.Equal(new Vector3(7f, 0f, -10f), cam.transform.position);
    }

    [Fact]
    public void BtnNewCharacterSelectRestartsAndOnReStartPlayReloads()
    {
        PlayerPrefs.SetInt("acorns", 100);
        Open();
        Hit(edge);
        // Container child 1 is Ball, captured to check that it becomes the player.
        GameObject ball = container.transform.GetChild(1).gameObject;
        // The button's sprite names the character to select; characterSprites[1] is the sprite
        // named "Ball".
        menu.btnNewCharacter.GetComponent<Image>().sprite = menu.characterSprites[1];
        menu.BtnNewCharacterSelect();
        Assert.Same(ball, Ball);
        // At 0.05 s the end panel is still up; 0.1 s later gameplay has resumed.
        Run(0.05f);
        Assert.True(menu.panelEnd.activeSelf);
        Run(0.1f);
        Assert.True(menu.panelGamePlay.activeSelf && !menu.panelEnd.activeSelf);
        Hop();
        Assert.Equal("soundHop", Shots(ball));
        QMenuManager old = menu;
        // The reload takes two frames, and Build runs again, so menu and looper refer to the new
        // scene.
        old.OnReStartPlay();
        Host.Frame();
        Host.Frame();
        Assert.Equal("HopIn", SceneManager.GetActiveScene().name);
        Assert.NotSame(old, QMenuManager.instance);
        Pick();
        // Starting from 100, the acorn count after the reload and one pickup is 1.
        Assert.Equal(1, PlayerPrefs.GetInt("acorns"));
    }

    [Fact]
    public void TheWorldLoopsAheadOfTheBall()
    {
        Open();
        // With the ball at x 11 the tiles stay put for 1.9 s, and by 2.1 s the tile at 0 has moved
        // to 30.
        Ball.transform.position = new Vector3(11f, 1f, -0.43f);
        Run(1.9f);
        Assert.Equal(new float[] { 0, 5, 10, 15, 20, 25 }, Xs(looper.ListLines));
        // scenery[2] is the first mountain, built at x 0.
        Assert.Equal(0f, scenery[2].position.x);
        Run(0.2f);
        Assert.Equal(new float[] { 5, 10, 15, 20, 25, 30 }, Xs(looper.ListLines));
        Hit(loop);
        // Triggering the loop collider moves the bars, the loop collider itself and the rings
        // further on.
        Assert.Equal(new[] { 13.5f, 15f, 19.5f, 25.5f }, Xs(looper.ListLinesVertical.Append(loop.transform)));
        Assert.Equal(new[] { 11f, 17f, 23f }, Xs(looper.ListCircles));
        Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(2f, 0f);
        Run(1f);
        // After one second at horizontal speed 2 the first mountain is expected at x -2.
        Assert.Equal(-2f, scenery[2].position.x, 3);
        Run(5f);
        // The two 4-wide clouds, built at 0 and 4, are expected still 4 apart after five more
        // seconds.
        Assert.Equal(new[] { -0.117f, 3.883f }, Xs(scenery.Take(2)));
    }

    [Fact]
    public void CharacterPanelShowsAndChoosesEarnedOnes()
    {
        PlayerPrefsX.SetBool("IsEarnedBall", true);
        Open();
        Hit(edge);
        menu.BtnCharacterChoose();
        // Ball was earned beforehand, so its slot shows its own sprite; Frog stays locked.
        Assert.Equal("MovedEye Ball BtnLocked", Faces());
        Assert.False(slots[1].transform.GetChild(0).gameObject.activeSelf);
        // Choosing locked Frog changes nothing: MovedEye's Body stays the player and the character
        // panel stays open.
        menu.BtnInCharacterPanel(slots[2]);
        Assert.True(Ball.name == "Body" && menu.panelCharacters.activeSelf && !menu.panelEnd.activeSelf);
        // Choosing Ball switches the player, stores the choice and returns to the end panel.
        menu.BtnInCharacterPanel(slots[1]);
        Assert.True(Ball.name == "Ball" && PlayerPrefs.GetString("SelectedCharacter") == "Ball" && menu.panelEnd.activeSelf);
        menu.BtnCharacterChoose();
        menu.BtnClose();
        Assert.True(menu.panelEnd.activeSelf && !menu.panelCharacters.activeSelf);
    }

    [Fact]
    public void BtnSoundFlipsVolumesAndIcon()
    {
        // Starting from SessionCount 1, this launch leaves sound off, so the camera source is
        // silent and the first BtnSound turns sound on.
        PlayerPrefs.SetInt("SessionCount", 1);
        Open();
        AudioSource player = Ball.GetComponent<AudioSource>(), camera = cam.GetComponent<AudioSource>();
        Func<string> state = () => PlayerPrefsX.GetBool("IsSoundOn") + " " + player.volume + " " + camera.volume + " " + menu.iconSound.GetComponent<Image>().sprite.name;
        Assert.Equal(0f, camera.volume);
        menu.BtnSound();
        Assert.Equal("True 1 1 On", state());
        menu.BtnSound();
        Assert.Equal("False 0 0 Off", state());
    }

    [Fact]
    public void VideoAndCommentAskTheActivity()
    {
        Open();
        menu.OnCommentBtnClick();
        menu.OnVideoBtnClick();
        menu.OnVideoIsRewardBtnClick();
        // The comment and first video calls carry 1, and the reward video carries 9.
        Assert.Equal(new[] { "Android: show_Comment(1)", "Android: show_Inter_Video_Ad(1)", "Android: show_Inter_Video_Ad(9)" }, logs.Where(l => l.StartsWith("Android")));
        PlayerPrefs.SetInt("acorns", 120);
        // The reward callback is expected to take 100 acorns (120 to 20) and leave all slots
        // locked except the first two.
        menu.CallBackOnVideoIsRewardBtnClick();
        Assert.Equal(20, PlayerPrefs.GetInt("acorns"));
        Assert.Equal("MovedEye Ball BtnLocked", Faces());
        menu.btnNewCharacter.SetActive(false);
        // With btnNewCharacter hidden, AfterVideoAd shows "+0".
        menu.AfterVideoAd();
        Assert.Equal("+0", Label(menu.plusAcornsVideoAd));
    }

    private void Build()
    {
        // Slots from an earlier load are dropped so a reload leaves exactly three.
        slots.Clear();
        cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        QMoveCamera moveCamera = cam.AddComponent<QMoveCamera>();
        moveCamera.shakeIntensityValue = 0.3f;
        moveCamera.shakeDecayValue = 0.01f;
        // A collider child of the camera that tests trigger to end a round.
        edge = Child("CameraEdge", cam, typeof(BoxCollider2D));
        hurts = new GameObject("HurtsEffect", typeof(SpriteRenderer), typeof(Animator));
        GameObject keeper = new GameObject("GameManager");
        // QGameManager wakes first (an early script execution order): the ring's Awake reads its instance.
        QGameManager game = keeper.AddComponent<QGameManager>();
        game.mainCamera = cam;
        game.hurtsEffect = hurts;

        // GameItems holds one sample of each item; Looper gets these samples, and the tests read
        // its copies from Looper's lists.
        GameObject items = new GameObject("GameItems"), tile = Child("Ground", items), bar = Child("LineVertical", items);
        tile.transform.position = new Vector3(0f, -4f, 0f);
        // The ground line is 1 wide and 5 tall; the crash test collides with its collider.
        ground = Box("Line", tile, 1f, 5f).GetComponent<Collider2D>();
        Box("LineUp", bar).transform.localPosition = new Vector3(0f, 3f, 0f);
        Box("LineDown", bar).transform.localPosition = new Vector3(0f, -3f, 0f);
        bar.AddComponent<LineVertical>();
        GameObject ring = Child("Circle", items, typeof(Animator));
        // Five ring parts in this order; QCircle gets index 4 as circle4Anim.
        Array.ForEach(new[] { Down, "\u0421irclePartUp", "AboveCircle", "UnderCircle", "\u0421ircleForAnim" }, part => Box(part, ring));
        ring.AddComponent<QCircle>().circle4Anim = ring.transform.GetChild(4).gameObject;
        GameObject acorn = Box("Acorn", items);
        loop = Box("LoopColliderItems", items);
        // Widths 4, 4, 6, 6 with x = i % 2 * w give clouds at 0 and 4 and mountains at 0 and 6.
        scenery = new[] { 4f, 4f, 6f, 6f }.Select((w, i) => Box(i < 2 ? "Cloud" : "Mountain", items, w, 1f, i % 2 * w).transform).ToArray();

        CharactersCtrl characters = keeper.AddComponent<CharactersCtrl>();
        characters.charactersNames = Names;
        // Stored because Shown and the restart test read the container's children.
        characters.charactersContainer = container = new GameObject("Characters");
        keeper.AddComponent<QEventManager>();
        menu = keeper.AddComponent<QMenuManager>();
        menu.panelCharacters = new GameObject("PanelCharacters", typeof(RectTransform));
        foreach (string name in Names)
        {
            GameObject slot = Child("Char" + (slots.Count + 1), menu.panelCharacters, typeof(RectTransform), typeof(Image));
            // Every slot starts with a sprite named BtnLocked; Faces reads these names.
            slot.GetComponent<Image>().sprite = new Sprite { name = "BtnLocked" };
            Child("Lock", slot, typeof(RectTransform));
            slots.Add(slot);
            // Sprites are named after the characters, so a sprite's name identifies which
            // character the new-character button selects.
            menu.characterSprites.Add(new Sprite { name = name });
        }
        // Every other panel, label and button: an object with what the script reads from it.
        typeof(QMenuManager).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(menu) == null).ToList().ForEach(field => field.SetValue(menu, new GameObject(field.Name, typeof(Text), typeof(Image), typeof(Animator))));
        menu.iconSoundOn = new Sprite { name = "On" };
        menu.iconSoundOff = new Sprite { name = "Off" };
        menu.service = new GameObject("Service").AddComponent<Service_pelvetec>();
        QAudioManager audio = keeper.AddComponent<QAudioManager>();
        // Clips named after their fields let Shots compare sounds by field name, such as soundHop.
        typeof(QAudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)).ToList().ForEach(field => field.SetValue(audio, new AudioClip { name = field.Name }));
        looper = keeper.AddComponent<Looper>();
        looper.lineSample = tile.transform;
        looper.lineVerticalSample = bar.transform;
        looper.circleSample = ring.transform;
        looper.acornSample = acorn.transform;
        looper.loopColliderItems = loop.transform;
        looper.gameItemsContainer = items.transform;
        // A new list built from Colors, so ColorCtrl does not hold the static array itself.
        keeper.AddComponent<ColorCtrl>().colors = new List<Color32>(Colors);
        Parallax parallax = keeper.AddComponent<Parallax>();
        parallax.clouds = scenery.Take(2).ToList();
        parallax.mountains = scenery.Skip(2).ToList();
        parallax.speedClouds = 1f;
        parallax.speedMountains = 2f;
    }

    /// <summary>
    /// Creates a named object with the given components and puts it under parent.
    /// </summary>
    private static GameObject Child(string name, GameObject parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Adds a sized BoxCollider2D and a SpriteRenderer, offset x along the parent's local x; every
    /// trigger and line part is built with it.
    /// </summary>
    private static GameObject Box(string name, GameObject parent, float width = 1f, float height = 1f, float x = 0f)
    {
        GameObject go = Child(name, parent, typeof(BoxCollider2D), typeof(SpriteRenderer));
        go.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
        go.transform.localPosition = new Vector3(x, 0f, 0f);
        return go;
    }

    /// <summary>
    /// Reads the player from QGameManager's instance on every access, so it follows character
    /// switches and reloads.
    /// </summary>
    private static GameObject Ball => QGameManager.instance.Player;

    private static void Open()
    {
        // One frame is stepped after loading, and every test reads the scene only after that
        // frame.
        Host.LoadScene("HopIn");
        Host.Frame();
    }

    private static void Hop()
    {
        Host.PressKey(KeyCode.Space);
        Host.Frame();
    }

    private static void Run(float seconds)
    {
        // Steps 0.05 s per frame. The 0.001 margin stops float drift from adding an extra frame:
        // Run(0.5f) gives t = 0 to 0.45, ten frames, and Run(1.9f) gives 38.
        for (float t = 0f; t < seconds - 0.001f; t += 0.05f)
        {
            Host.Frame(0.05f);
        }
    }

    /// <summary>
    /// Matches by name prefix among GameItems' direct children, so the "Acorn" sample itself is
    /// included.
    /// </summary>
    private List<GameObject> Acorns() => looper.gameItemsContainer.Cast<Transform>().Where(t => t.name.StartsWith("Acorn")).Select(t => t.gameObject).ToList();

    /// <summary>
    /// One flag per container child, in child order.
    /// </summary>
    private bool[] Shown() => container.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf).ToArray();

    /// <summary>
    /// Rounds to 3 decimals and sorts ascending, so comparisons ignore list order and float noise.
    /// </summary>
    private static float[] Xs(IEnumerable<Transform> list) => list.Select(t => (float)Math.Round(t.position.x, 3)).OrderBy(x => x).ToArray();

    /// <summary>
    /// Simulates a trigger by sending the message straight to the current player with the other
    /// object's collider.
    /// </summary>
    private static void Hit(GameObject other) => Ball.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    private GameObject Pick()
    {
        // The first match is shown before the hit, so the pickup also works on an acorn that was
        // inactive.
        GameObject acorn = Acorns()[0];
        acorn.SetActive(true);
        Hit(acorn);
        return acorn;
    }

    /// <summary>
    /// Looks only at the direct children of the given ring and takes the first exact name match.
    /// </summary>
    private GameObject Part(int ring, string name) => looper.ListCircles[ring].Cast<Transform>().First(t => t.name == name).gameObject;

    private string Faces() => string.Join(" ", slots.Select(s => s.GetComponent<Image>().sprite.name));

    private static Color32 Paint(Transform item) => item.GetChild(0).GetComponent<SpriteRenderer>().color;

    private static string Label(GameObject go) => go.GetComponent<Text>().text;

    /// <summary>
    /// One-shot clip names recorded by Host for the object's AudioSource, joined in play order.
    /// </summary>
    private static string Shots(GameObject go) => string.Join(" ", Host.OneShots(go.GetComponent<AudioSource>()).Select(c => c.name));

    /// <summary>
    /// Runs after each test; any logged exception fails it.
    /// </summary>
    public void Dispose() => Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
}
