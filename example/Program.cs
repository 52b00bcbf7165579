/*
 * Sets up a scripted run of one scene. A log listener keeps every message that starts with
 * "Android:", which is the prefix the stubbed AndroidJavaObject.Call writes for each of Service's
 * calls. A builder registered with Host creates the scene's objects and wires them into Global and
 * DragPancke. After loading, Main steps frames, performs four drags, calls GameOver and prints
 * values read back from Global. Drag and Frames only call DragPancke's handlers,
 * Host.SetMousePosition and Host.Frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the pancake tower's "DieGame" scene. It builds the scene as the
/// Unity scene holds it, drags three pancakes below the arrow and one above it, lets the tweens finish,
/// ends the game and prints what the scripts worked out.
/// </summary>
public static class Program
{
    public static void Main()
    {
        List<string> android = new List<string>();
        // Subscribed before the scene is loaded, so calls made while the scene starts are caught
        // too; all other messages are dropped.
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            if (condition.StartsWith("Android:"))
            {
                android.Add(condition);
            }
        };

        // Both stay null until the builder below runs, and the code after LoadScene relies on
        // that; otherwise global.GameOver() would throw a NullReferenceException.
        Global global = null;
        DragPancke drag = null;
        Host.RegisterScene("DieGame", () =>
        {
            GameObject pancake = Host.AddAsset("PhysicPancake", new GameObject("PhysicPancake"));
            pancake.tag = "Cake";
            pancake.AddComponent<SpriteRenderer>();
            pancake.AddComponent<Animator>();

            // The MainCamera tag and an enabled Camera are what the stubbed Camera.main looks for;
            // the AudioSource on this object is handed to DragPancke below.
            GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            global = camera.AddComponent<Global>();
            global.service = camera.AddComponent<Service>();
            global.PhysicPancake = pancake;
            global.MyPancakes = new List<GameObject>();
            global.Player = new GameObject("Player", typeof(SpriteRenderer));
            global.Player.GetComponent<SpriteRenderer>().color = new Color(1f, 0.8f, 0.3f);
            global.Arrow = new GameObject("Arrow", typeof(RectTransform));
            // x 540 is shared by the arrow, the button and every drag, so only heights differ
            // between them.
            global.Arrow.transform.position = new Vector3(540f, 1400f, 0f);
            global.Hb = new GameObject("Hb");
            global.Panel = new GameObject("Panel");
            global.Hb.SetActive(false);
            global.Panel.SetActive(false);
            global.BestScore = new GameObject("BestScore", typeof(Text));
            global.CurrentScore = new GameObject("CurrentScore", typeof(Text));
            global.Originpos = new GameObject("Originpos").transform;
            global.PanScore = new GameObject("PanScore", typeof(Text)).GetComponent<Text>();
            global.PanScore.text = "0";
            global.VideoPanel = new GameObject("VideoPanel");
            global.VideoBtn = new GameObject("VideoBtn");
            global.coinCount = new GameObject("CoinCount", typeof(Text)).GetComponent<Text>();
            global.coinCount2 = new GameObject("CoinCount2", typeof(Text)).GetComponent<Text>();
            global.coinCount3 = new GameObject("CoinCount3", typeof(Text)).GetComponent<Text>();
            global.ThreeVideoBtn = new GameObject("ThreeVideoBtn");
            global.PanBtn = new GameObject("PanBtn");
            global.EventSys = new GameObject("EventSystem", typeof(EventSystem));

            GameObject button = new GameObject("DragButton", typeof(RectTransform), typeof(Image));
            // Every drag starts from this button and moves the mouse straight up or down at the
            // same x.
            button.transform.position = new Vector3(540f, 300f, 0f);
            button.transform.localScale = new Vector3(0.56f, 0.56f, 0.56f);
            new GameObject("Shade", typeof(RectTransform), typeof(Image)).transform.parent = button.transform;
            drag = button.AddComponent<DragPancke>();
            drag.PanScore = global.PanScore;
            drag.cameraMain = camera.GetComponent<AudioSource>();
            // A bare clip is enough, since the stubbed AudioSource only records the clips given to
            // PlayOneShot.
            drag.dragBtnClip = new AudioClip();
        });

        Host.LoadScene("DieGame");
        // Lets the scene's first frames run before any input arrives.
        Frames(5);
        // Each drag costs 131 frames (1 + 10 + 120).
        Drag(drag, 900f);
        Drag(drag, 800f);
        Drag(drag, 700f);
        Drag(drag, 1700f);
        // Called directly, with five frames afterwards for whatever it starts.
        global.GameOver();
        Frames(5);

        // PanScore was set to "0" by the builder, so an unchanged score prints 0.
        System.Console.WriteLine("score: " + global.PanScore.text);
        System.Console.WriteLine("best score: " + global.BestScore.GetComponent<Text>().text);
        System.Console.WriteLine("coins: " + global.coinCount.text);
        System.Console.WriteLine("pancakes stacked: " + global.MyPancakes.Count);
        System.Console.WriteLine("Android activity calls:");
        foreach (string line in android)
        {
            System.Console.WriteLine("  " + line);
        }
    }

    /// <summary>
    /// A drag of the pancake button to the given screen height, released there, then time for the
    /// tweens to finish.
    /// </summary>
    private static void Drag(DragPancke drag, float y)
    {
        // One pointer object serves the whole gesture: begin, drag and end all receive the same
        // instance.
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        drag.OnBeginDrag(pointer);
        // The mouse moves after OnBeginDrag and one frame before OnDrag, so only the drag handler
        // sees the new height.
        Host.SetMousePosition(new Vector3(540f, y, 0f));
        Frames(1);
        drag.OnDrag(pointer);
        Frames(10);
        drag.OnEndDrag(pointer);
        // 120 frames give tweens started on release time to finish before the next drag begins.
        Frames(120);
    }

    private static void Frames(int count)
    {
        // A count of zero or less steps nothing.
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }
}
