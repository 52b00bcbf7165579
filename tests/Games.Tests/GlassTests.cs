/*
 * Builds glass-breaking levels in code and checks the game flow through the scripts' public
 * methods and messages. Covered are the tutorial, ball release and pause, breaking glasses, the
 * timed win sequence with stars saved to PlayerPrefs, floor bounce sounds, scene buttons, the
 * music toggle and the level picker. The constructor registers scenes "1001" to "1100", each built
 * by Level, plus the menu scenes; game2_red makes the Music object with an AudioSource and
 * AdMobManager. Level stores what it makes in gm, bm, canvas and glasses, so a test loads a scene
 * and then reaches the fresh objects through those fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GlassTests
{
    private readonly List<string> log = new List<string>();
    private readonly GameObject pieces;
    private readonly List<GlassScript> glasses = new List<GlassScript>();
    private ButtonCanvas canvas;
    private GameManager1 gm;
    private BallManager bm;
    /// <summary>
    /// How many balls Level creates. A test must set it before loading a scene, because Level reads
    /// it only while building the level.
    /// </summary>
    private int ballCount = 3;

    public GlassTests()
    {
        Host.Reset();
        AdMobManager._AdMobInstance = null;
        Application.logMessageReceived += (text, stack, type) => log.Add(type + ": " + text);
        // The asset a breaking glass is expected to clone; the break test looks the copy up by the
        // name GlassPieces(Clone).
        pieces = Host.AddAsset("GlassPieces", new GameObject("GlassPieces"));
        for (int n = 1001; n <= 1100; n++)
        {
            Host.RegisterScene(n.ToString(), Level);
        }
        Host.RegisterScene("game2_red", () =>
        {
            GameObject music = new GameObject("Music", typeof(AudioSource), typeof(AdMobManager));
            music.GetComponent<AdMobManager>().audioManager = music.GetComponent<AudioSource>();
        });
        Host.RegisterScene("Level_red", () => { });
        Host.RegisterScene("Mainmenu_redhappy", () => { });
    }

    /// <summary>
    /// Parents the new object first and only then sets its active state, so an inactive child
    /// starts inactive under its parent.
    /// </summary>
    private static GameObject Child(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    private static GameObject[] Stars(GameObject panel, bool active = false)
    {
        return new[] { Child("Star", panel, active), Child("Star", panel, active), Child("Star", panel, active) };
    }

    private void Level()
    {
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        // Light becomes the camera's child 0 and Fx child 1. The win test reads the particle
        // system as child 1 of Camera.main, so this order matters.
        Child("Light", cam);
        Child("Fx", cam).AddComponent<ParticleSystem>();
        gm = new GameObject("GameManager", typeof(AudioSource)).AddComponent<GameManager1>();
        gm.audioManager = gm.GetComponent<AudioSource>();
        gm.glassbreak = new AudioClip();
        gm.ballBounce = new AudioClip();
        gm.winsound = new AudioClip();
        gm.glasses = new List<GameObject>();
        bm = new GameObject("Balls").AddComponent<BallManager>();
        bm.balls = new List<GameObject>();
        for (int i = 0; i < ballCount; i++)
        {
            bm.balls.Add(Child("Ball", bm.gameObject));
            // Each ball stays kinematic until a tap releases it; the tap test expects the released
            // ball to turn non-kinematic and leave bm.balls.
            bm.balls[i].AddComponent<Rigidbody2D>().isKinematic = true;
        }
        canvas = new GameObject("ButtonCanvas").AddComponent<ButtonCanvas>();
        // The panels start in the opposite state to the one a level start should produce, with
        // pause and complete shown and in-game and tutorial hidden. The start test can therefore
        // see each one flipped.
        canvas.pausePanel = Child("PausePanel", canvas.gameObject);
        canvas.inGamePanel = Child("InGamePanel", canvas.gameObject, false);
        canvas.LevelCompletePanel = Child("LevelCompletePanel", canvas.gameObject);
        canvas.Tut = Child("Tut", canvas.gameObject, false);
        // Each LevelTxt is child 0 of its panel, which is where the tests read the level label.
        // The two star rows follow it as children 1 to 3 and 4 to 6.
        Child("LevelTxt", canvas.inGamePanel).AddComponent<Text>();
        Child("LevelTxt", canvas.LevelCompletePanel).AddComponent<Text>();
        canvas.tempYellowStars = Stars(canvas.LevelCompletePanel);
        canvas.tempWhiteStars = Stars(canvas.LevelCompletePanel);
        new GameObject("Floor", typeof(BoxCollider2D)).AddComponent<FloorCollision>();
        glasses.Clear();
        for (int i = 0; i < 2; i++)
        {
            GameObject group = new GameObject("GlassGroup");
            // Each group nests Holder and then Glass, with GlassScript on the innermost object.
            // gm.glasses holds the outer group, which the break test expects to be destroyed as a
            // whole.
            GameObject glass = Child("Glass", Child("Holder", group));
            glasses.Add(glass.AddComponent<GlassScript>());
            glasses[i].glassPieces = pieces;
            gm.glasses.Add(group);
        }
    }

    /// <summary>
    /// Gives the object the tag both as its name and as its tag. GetComponent&lt;Collider2D&gt;
    /// returns the BoxCollider2D, since that type derives from Collider2D.
    /// </summary>
    private static Collider2D Collider(string tag)
    {
        GameObject go = new GameObject(tag, typeof(BoxCollider2D));
        go.tag = tag;
        return go.GetComponent<Collider2D>();
    }

    private static string Shown(GameObject[] stars)
    {
        // One character per star, "+" when the star itself is active and "-" otherwise, so two
        // shown stars and a hidden third read "++-".
        return string.Concat(Array.ConvertAll(stars, s => s.activeSelf ? "+" : "-"));
    }

    private static string Shown(Transform row)
    {
        return Shown(new[] { row.GetChild(0).gameObject, row.GetChild(1).gameObject, row.GetChild(2).gameObject });
    }

    [Fact]
    public void LevelStartShowsTheTutorialOnTheFirstThreeLevelsOnly()
    {
        Host.LoadScene("1003");
        Host.Frame();
        Assert.True(canvas.Tut.activeSelf);
        // The label is a fixed prefix followed by the scene number minus 1000, so scene 1003 shows
        // 3. Scene 1004 is the first where the tutorial must stay hidden.
        Assert.Equal("关卡-3", canvas.inGamePanel.transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(canvas.pausePanel.activeSelf);
        Assert.False(canvas.LevelCompletePanel.activeSelf);
        Assert.True(canvas.inGamePanel.activeSelf);
        canvas.OnTut();
        Assert.False(canvas.Tut.activeSelf);
        Host.LoadScene("1004");
        Host.Frame();
        Assert.False(canvas.Tut.activeSelf);
    }

    [Fact]
    public void EachTapReleasesABallExceptWhilePaused()
    {
        Host.LoadScene("1001");
        Host.Frame();
        GameObject first = bm.balls[0];
        Host.PressMouseButton(0);
        Host.Frame();
        // A tap must release the first of the three balls and drop it from the list. While paused,
        // with time scale 0, a tap must leave the list at 2, and after unpausing the next tap
        // brings it to 1.
        Assert.False(first.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(2, bm.balls.Count);
        canvas.pauseBtn();
        Assert.True(canvas.pausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Host.PressMouseButton(0);
        Host.Frame();
        Assert.Equal(2, bm.balls.Count);
        canvas.ClosePausepanel();
        Assert.False(canvas.pausePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Host.PressMouseButton(0);
        Host.Frame();
        Assert.Single(bm.balls);
    }

    [Fact]
    public void BreakingTheLastGlassWinsTheLevel()
    {
        ballCount = 2;
        Host.LoadScene("1002");
        Host.Frame();
        GameObject firstGroup = gm.glasses[0];
        // An untagged collider leaves the glass whole. A Platform, and later a Ground, collider
        // breaks it.
        glasses[0].gameObject.SendMessage("OnTriggerEnter2D", Collider("Untagged"));
        Assert.Equal(2, gm.glasses.Count);
        glasses[0].gameObject.SendMessage("OnTriggerEnter2D", Collider("Platform"));
        Host.Frame();
        Assert.True(firstGroup == null);
        Assert.Single(gm.glasses);
        Assert.NotNull(GameObject.Find("GlassPieces(Clone)"));
        Assert.Same(gm.glassbreak, gm.audioManager.clip);
        Assert.True(gm.audioManager.isPlaying);
        Host.Frame(3f);
        // With one glass still standing, calling LevelCompleted even three seconds later must not
        // show the complete panel.
        canvas.LevelCompleted();
        Assert.False(canvas.LevelCompletePanel.activeSelf);

        glasses[1].gameObject.SendMessage("OnTriggerEnter2D", Collider("Ground"));
        Assert.Empty(gm.glasses);
        // After the last glass breaks, the break sound is still the clip at 1.9 s, and the win
        // sound and the camera's particles have started by 2.1 s. The complete panel is still
        // hidden at 3.0 s and shown at 3.2 s.
        Host.Frame(1.9f);
        Assert.Same(gm.glassbreak, gm.audioManager.clip);
        Host.Frame(0.2f);
        Assert.Same(gm.winsound, gm.audioManager.clip);
        Assert.True(Camera.main.transform.GetChild(1).GetComponent<ParticleSystem>().isPlaying);
        Host.Frame(0.9f);
        Assert.False(canvas.LevelCompletePanel.activeSelf);
        Host.Frame(0.2f);
        Assert.True(canvas.LevelCompletePanel.activeSelf);
        Assert.False(canvas.inGamePanel.activeSelf);
        Assert.Equal("++-", Shown(canvas.tempYellowStars));
        Assert.Equal("--+", Shown(canvas.tempWhiteStars));
        // The stored keys use the scene number minus one, so scene 1002 saves Star1001 and
        // Level-1001, while the label reads 2. Two balls left give two yellow stars and one white.
        Assert.Equal(2, PlayerPrefs.GetInt("Star1001"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level-1001"));
        Assert.Equal("关卡-2", canvas.LevelCompletePanel.transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(bm.gameObject.activeSelf);
        // The interstitial ad must be requested exactly once in the whole sequence, and no
        // exception may be logged.
        Assert.Single(log, "Log: Android: show_Inter_Ad()");
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void StarsFollowTheBallsLeftAndTheSavedCountOnlyRises()
    {
        // Each row gives the balls left, the saved stars before the run, the stars kept after it,
        // and the yellow and white patterns. Scene 1007 saves under Star1006. The stored count
        // rises from 2 to 3 with three balls, but stays 3 when two or one ball earns less, and
        // stays 1 when zero balls earn none.
        foreach ((int balls, int saved, int kept, string yellow, string white) in new[]
        {
            (3, 2, 3, "+++", "---"),
            (2, 3, 3, "++-", "--+"),
            (1, 3, 3, "+--", "-++"),
            (0, 1, 1, "---", "+++"),
        })
        {
            ballCount = balls;
            PlayerPrefs.SetInt("Star1006", saved);
            Host.LoadScene("1007");
            Host.Frame();
            // Emptying the list stands in for breaking every glass, and the stars are expected to
            // be set as soon as LevelCompleted returns.
            gm.glasses.Clear();
            canvas.LevelCompleted();
            Assert.Equal(yellow, Shown(canvas.tempYellowStars));
            Assert.Equal(white, Shown(canvas.tempWhiteStars));
            Assert.Equal(kept, PlayerPrefs.GetInt("Star1006"));
        }
    }

    [Fact]
    public void TheFloorBouncesOnlyForThePlayer()
    {
        Host.LoadScene("1001");
        Host.Frame();
        GameObject floor = GameObject.Find("Floor");
        floor.SendMessage("OnCollisionEnter2D", Host.Collision2D(Collider("Wall")));
        Assert.False(gm.audioManager.isPlaying);
        // A Wall collision must play nothing; only the Player tag plays the bounce clip.
        floor.SendMessage("OnCollisionEnter2D", Host.Collision2D(Collider("Player")));
        Assert.Same(gm.ballBounce, gm.audioManager.clip);
        Assert.True(gm.audioManager.isPlaying);
    }

    private string After(Action press)
    {
        // Reads the scene name one frame after the press, so any load the button asks for has
        // taken place.
        press();
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void ButtonsMoveBetweenScenes()
    {
        Host.LoadScene("game2_red");
        GameObject music = GameObject.Find("Music");
        Host.LoadScene("1005");
        Host.Frame();
        ButtonCanvas old = canvas;
        Assert.Equal("1005", After(canvas.Restart));
        // Restart reloads the same scene, and the canvas from before the reload must be destroyed.
        Assert.True(old == null);
        Assert.Equal("1006", After(canvas.Next));
        Assert.Equal("game2_red", After(canvas.Home));
        Host.LoadScene("1100");
        // Next from the last level, 1100, goes to the picker scene rather than to a scene 1101.
        Assert.Equal("Level_red", After(canvas.Next));
        Assert.Equal("Level_red", After(canvas.Menu));
        Assert.Equal("Level_red", After(canvas.Levels));
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        Assert.Equal("Level_red", After(menu.PlayBtn));
        // The Music object from game2_red must survive every load so far, even though its scene
        // was left long ago. Only OnRedBackBtn must destroy it on the way to Mainmenu_redhappy.
        Assert.True(music != null);
        menu = new GameObject("Menu").AddComponent<Menu>();
        Assert.Equal("Mainmenu_redhappy", After(menu.OnRedBackBtn));
        Assert.True(music == null);
    }

    [Fact]
    public void SoundButtonSwitchesTheKeptMusicOffAndOn()
    {
        Host.LoadScene("game2_red");
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        Host.LoadScene("1002");
        Host.Frame();
        // Each press flips the kept music between 0 and 0.8. The setting must carry over to 1003,
        // where the next press turns the volume back up from 0.
        canvas.SoundOnandOff();
        Assert.Equal(0f, music.volume);
        canvas.SoundOnandOff();
        Assert.Equal(0.8f, music.volume);
        canvas.SoundOnandOff();
        Assert.Equal(0f, music.volume);
        Assert.Equal("1003", After(canvas.Next));
        canvas.SoundOnandOff();
        Assert.Equal(0.8f, music.volume);
        Host.LoadScene("game2_red");
        Host.Frame();
        // After game2_red is loaded again, the AdMobManager that FindObjectOfType returns must
        // still be the kept one, not one built by the reloaded scene.
        Assert.Same(music.GetComponent<AdMobManager>(), UnityEngine.Object.FindObjectOfType<AdMobManager>());
    }

    [Fact]
    public void LevelPickerShowsEarnedStarsAndLoadsTheClickedLevel()
    {
        LevelSelection picker = null;
        // Replaces the empty Level_red registered in the constructor with a picker of five
        // buttons. Each button has Text as child 0, Placeholders as child 1 and Earned as child 2,
        // with all stars shown at first and a black image.
        Host.RegisterScene("Level_red", () =>
        {
            new GameObject("EventSystem", typeof(EventSystem));
            picker = new GameObject("LevelSelection").AddComponent<LevelSelection>();
            picker.levelsGO = new List<GameObject>();
            for (int i = 1; i <= 5; i++)
            {
                GameObject button = new GameObject(i.ToString(), typeof(Image), typeof(ButtonText));
                button.GetComponent<Image>().color = Color.black;
                Child("Text", button).AddComponent<Text>();
                Stars(Child("Placeholders", button), true);
                Stars(Child("Earned", button), true);
                picker.levelsGO.Add(button);
            }
        });
        PlayerPrefs.SetInt("Level-1000", 1);
        PlayerPrefs.SetInt("Star1000", 2);
        PlayerPrefs.SetInt("Star1001", 3);
        Host.LoadScene("Level_red");
        Host.Frame();
        GameObject first = picker.levelsGO[0], second = picker.levelsGO[1];
        Assert.Equal("1", first.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("+++", Shown(first.transform.GetChild(1)));
        // Button n reads Star(999 + n), so the first button shows 2 earned stars out of 3. The
        // second shows none at all, not even placeholders, although Star1001 holds 3 and
        // Level-1001 is unset.
        Assert.Equal("++-", Shown(first.transform.GetChild(2)));
        Assert.Equal("---", Shown(second.transform.GetChild(1)));
        Assert.Equal("---", Shown(second.transform.GetChild(2)));
        Assert.All(picker.levelsGO, b => Assert.Equal(Color.white, b.GetComponent<Image>().color));
        EventSystem.current.SetSelectedGameObject(picker.levelsGO[4]);
        // With the fifth button selected in the EventSystem, the click must load scene 1005, so
        // button n loads 1000 + n.
        Assert.Equal("1005", After(picker.LevelButtonClick));
        Host.LoadScene("Level_red");
        Assert.Equal("game2_red", After(picker.OnBackButton));
    }
}
