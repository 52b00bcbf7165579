/*
 * Drives the effect scripts through the test host frame by frame and checks what they visibly do.
 * The checks cover button scaling on mouse messages and by tag, the camera closing on the player
 * within its bounds, back-and-forth and spinning movement, the pendulum line, timed
 * self-destruction, the water spray's time window, and the ads wrapper across scene loads. xUnit
 * builds a new instance for each test, so the constructor runs before every one. It clears the
 * static ButtonEffect and UnityAds instances and collects log lines into log, which the ads test
 * compares at the end.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    private readonly List<string> log = new List<string>();

    public EffectsTests()
    {
        Host.Reset();
        ButtonEffect.Instance = null;
        UnityAds.instance = null;
        // Each entry is the log type, a colon and the text, as in "Log: Advertisement: Show()",
        // the form the ads test expects.
        Application.logMessageReceived += (text, stack, type) => log.Add(type + ": " + text);
    }

    /// <summary>
    /// With the default 1/60 s per frame, Frames(60) advances about one second; the movement and
    /// water tests pass larger steps, so each frame is a round quarter or tenth of a second.
    /// </summary>
    private static void Frames(int count, float seconds = 1f / 60f)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(seconds);
        }
    }

    /// <summary>
    /// Sets a non-public instance field by reflection. A misspelled name makes GetField return
    /// null, and the SetValue call then throws NullReferenceException.
    /// </summary>
    private static void Wire(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void ButtonEffectFollowsTheMouseAndItsTag()
    {
        GameObject button = new GameObject("Button");
        button.AddComponent<ButtonEffect>();
        Host.Frame();
        float[] scales = { 1.2f, 0.8f, 1.2f, 1f };
        string[] events = { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" };
        for (int i = 0; i < 4; i++)
        {
            button.SendMessage(events[i]);
            // Assert.Equal compares with the struct's Equals rather than the stub's tolerant ==,
            // so each scale must match exactly: 1.2 on enter, 0.8 while pressed, back to 1.2 on
            // release and 1 on exit.
            Assert.Equal(new Vector3(scales[i], scales[i], scales[i]), button.transform.localScale);
        }

        button.tag = "ButtonScale1";
        float widest = 0f, tallest = 0f;
        for (int i = 0; i < 120; i++)
        {
            Host.Frame();
            Vector3 s = button.transform.localScale;
            // For the first 58 frames, just under a second, the height must stay 1 while the width
            // may change. Frames 58 to 61 are left free for the handover, and from frame 62 on the
            // width must be back at 1, so the pulse widens first and then heightens.
            Assert.True(i < 58 ? s.y == 1f : i < 62 || s.x == 1f);
            widest = Math.Max(widest, s.x);
            tallest = Math.Max(tallest, s.y);
        }
        // Each axis must peak between 1.1 and 1.15, and after the 120 frames, two seconds, the
        // scale must be exactly one again.
        Assert.InRange(widest, 1.1f, 1.15f);
        Assert.InRange(tallest, 1.1f, 1.15f);
        Assert.Equal(Vector3.one, button.transform.localScale);

        // The ButtonScale2 tag gives a smaller pulse: over 73 frames, about 1.2 s, the width peaks
        // between 1.04 and 1.07. By the end it must equal 1 when both values are rounded to two
        // decimals.
        GameObject slow = new GameObject("Slow");
        slow.tag = "ButtonScale2";
        slow.AddComponent<ButtonEffect>();
        float largest = 0f;
        for (int i = 0; i < 73; i++)
        {
            Host.Frame();
            largest = Math.Max(largest, slow.transform.localScale.x);
        }
        Assert.InRange(largest, 1.04f, 1.07f);
        Assert.Equal(1f, slow.transform.localScale.x, 2);
    }

    [Fact]
    public void CameraClosesOnThePlayerOnlyBeyondTheMarginWithinTheBounds()
    {
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(5f, 0.5f, 0f);
        Camerafollow follow = new GameObject("Camera").AddComponent<Camerafollow>();
        follow.transform.position = new Vector3(0f, 0f, -10f);
        Wire(follow, "player", player.transform);
        follow.xSmooth = 10f;
        follow.minXAndY = new Vector2(-10f, -10f);
        follow.maxXAndY = new Vector2(1.5f, 10f);
        Host.Frame(0.02f);
        // The expected 1 is 10 × 0.02 × 5: xSmooth times the frame length times the 5-unit gap to
        // the player. The y at 0.5 from the player is expected not to move the camera, and z keeps
        // its −10.
        Assert.Equal(1f, follow.transform.position.x, 4);
        Assert.Equal(new Vector2(0f, -10f), new Vector2(follow.transform.position.y, follow.transform.position.z));
        Host.Frame(0.02f);
        // A second step of the same size would pass 1.5, which is maxXAndY.x, so the camera is
        // expected to stop exactly there.
        Assert.Equal(new Vector3(1.5f, 0f, -10f), follow.transform.position);
        player.transform.position = new Vector3(-5f, 0.5f, 0f);
        player.SetActive(false);
        Host.Frame(0.02f);
        // With the player moved far left but deactivated, the camera is expected to hold still.
        Assert.Equal(new Vector3(1.5f, 0f, -10f), follow.transform.position);
    }

    [Fact]
    public void MovementGoesBackAndForthOrSpinsWithoutEnd()
    {
        Movement mover = new GameObject("Obstacle").AddComponent<Movement>();
        mover.endPosition = new Vector3(4f, 0f, 0f);
        mover.time = 1f;
        // The x after each further quarter second, one unit per frame: the 4-unit trip takes the
        // one-second time, then the motion reverses at 4 and again at 0.
        float[] xs = { 1f, 2f, 3f, 4f, 3f, 2f, 1f, 0f, 1f };
        Frames(1, 0.25f);
        for (int i = 0; i < xs.Length; i++)
        {
            Frames(1, 0.25f);
            Assert.Equal(xs[i], mover.transform.position.x, 4);
        }

        Movement spinner = new GameObject("Spinner").AddComponent<Movement>();
        spinner.shouldRotate = true;
        spinner.time = 1f;
        float[] angles = { 90f, 180f, 270f, 0f, 90f, 180f };
        Frames(1, 0.25f);
        for (int i = 0; i < angles.Length; i++)
        {
            Frames(1, 0.25f);
            // Adding 1, taking the remainder by 360 and subtracting 1 turns an angle just under
            // 360, such as 359.999, into about −0.001. A full turn then compares equal to 0 at two
            // decimals, while 90, 180 and 270 pass through unchanged.
            Assert.Equal(angles[i], (spinner.transform.eulerAngles.z + 1f) % 360f - 1f, 2);
        }
    }

    [Fact]
    public void PendulumDrawsAThinBlackLineToTheBob()
    {
        GameObject pivot = new GameObject("Pivot", typeof(LineRenderer));
        pivot.transform.position = new Vector3(0f, 3f, 0f);
        Pendulum pendulum = pivot.AddComponent<Pendulum>();
        pendulum.bob = new GameObject("Bob");
        pendulum.bob.transform.position = new Vector3(1f, 0f, 0f);
        Host.Frame();
        LineRenderer line = pivot.GetComponent<LineRenderer>();
        Assert.Equal(0.05f, line.startWidth);
        Assert.Equal(Color.black, line.startColor);
        // The line's first point is expected at the pivot, (0, 3, 0). After the bob moves, the
        // next frame must carry its new position into the second point.
        Assert.Equal(pivot.transform.position, line.GetPosition(0));
        pendulum.bob.transform.position = new Vector3(-1f, 0.5f, 0f);
        Host.Frame();
        Assert.Equal(new Vector3(-1f, 0.5f, 0f), line.GetPosition(1));
    }

    [Fact]
    public void SelfDestroyRemovesTheObjectAfterItsLifeline()
    {
        GameObject go = new GameObject("Spark");
        go.AddComponent<SelfDestroy>().lifeline = 1f;
        Host.Frame(0.01f);
        // The three frames add up to 0.99 s before the first check and 1.01 s before the second,
        // bracketing the one-second lifeline. The == and != here are UnityEngine.Object's, which
        // count a destroyed object as null even though go still holds the reference.
        Host.Frame(0.98f);
        Assert.True(go != null);
        Host.Frame(0.02f);
        Assert.True(go == null);
    }

    [Fact]
    public void WaterSpraysParticlesFromOnePointTwoToSixSeconds()
    {
        // Registers the particle prefab as an asset named DynamicParticle, with the renderer and
        // body that the later assertions read from each spawned drop.
        GameObject prefab = Host.AddAsset("DynamicParticle", new GameObject("DynamicParticle", typeof(SpriteRenderer), typeof(Rigidbody2D)));
        prefab.AddComponent<DynamicParticle>();
        GameObject spray = new GameObject("Spray", typeof(AudioSource));
        spray.GetComponent<AudioSource>().clip = new AudioClip();
        www1 water = spray.AddComponent<www1>();
        water.particlesParent = new GameObject("Particles").transform;
        water.particleForce = new Vector3(0f, 5f, 0f);
        // After 1.3 s nothing has spawned yet, although the sound is already playing. The next ten
        // 0.1 s frames must add exactly ten particles, one per frame.
        Frames(13, 0.1f);
        Assert.Equal(0, water.particlesParent.childCount);
        Assert.True(spray.GetComponent<AudioSource>().isPlaying);
        Frames(10, 0.1f);
        Assert.Equal(10, water.particlesParent.childCount);
        GameObject drop = water.particlesParent.GetChild(0).gameObject;
        Assert.Equal(1, drop.GetComponent<SpriteRenderer>().sortingOrder);
        // The first drop must be drawn at sorting order 1 and start with particleForce as its
        // velocity.
        Assert.Equal(new Vector2(0f, 5f), drop.GetComponent<Rigidbody2D>().velocity);
        // Forty more frames bring the total to 6.3 s, past the six-second end. The sound must have
        // stopped and the component must be disabled, and the count it reached must not change
        // over the next five frames.
        Frames(40, 0.1f);
        int spawned = water.particlesParent.childCount;
        Assert.False(spray.GetComponent<AudioSource>().isPlaying);
        Assert.False(water.enabled);
        Frames(5, 0.1f);
        Assert.Equal(spawned, water.particlesParent.childCount);
    }

    [Fact]
    public void UnityAdsStartsTheServiceAndShowsTheZone()
    {
        UnityAds second = null;
        Host.RegisterScene("Menu", () => Wire(new GameObject("Ads").AddComponent<UnityAds>(), "gameID", "1234567"));
        Host.RegisterScene("Game", () => second = new GameObject("Ads").AddComponent<UnityAds>());
        Host.RegisterScene("Next", () => { });
        Host.LoadScene("Menu");
        Host.LoadScene("Game");
        Host.LoadScene("Next");
        // Both components initialize, the first with the wired ID and the second with its default.
        // After the third load, UnityAds.instance must be the one created last and still alive, so
        // the later instance replaces the earlier one and outlives a scene load.
        Assert.Same(second, UnityAds.instance);
        Assert.True(second != null);
        UnityAds.instance.ShowAd("rewardedVideo");
        UnityAds.instance.ShowAd();
        Assert.Equal(new[] { "Log: Advertisement: Initialize(1234567)", "Log: Advertisement: Initialize(YOUR_GAME_ID)", "Log: Advertisement: Show(rewardedVideo)", "Log: Advertisement: Show()" }, log);
    }
}
