/*
 * Builds the two scenes used by PancakeTests, "DieGame" and "DieDieLeMain", and exposes their key
 * objects through static fields that the facts import with using static. Register records log
 * lines, adds the pancake, coin, divider and wheel-slice prefabs, and registers one builder per
 * scene name. Each builder makes a fresh camera with Global through MainCamera and refills the
 * statics, so after a load they name that scene's objects. DragTo and Run drive input and time in
 * fixed 0.05-second frames.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class PancakeScene
{
    /// <summary>
    /// Filled by Register's log handler; exceptions get an "Exception " prefix, which
    /// PancakeTests.Dispose looks for.
    /// </summary>
    public static readonly List<string> Log = new List<string>();
    public static Global Global;
    public static DragPancke Drag;
    public static AudioManager_die Music;
    public static Text Best, ViewName;
    public static RouletteUI Wheel;
    public static Button Spin, Back;
    public static Transform Rotater, View;

    public static void Register()
    {
        Log.Clear();
        Application.logMessageReceived += (text, stack, type) => Log.Add(type == LogType.Exception ? "Exception " + text : text);
        GameObject pancake = Host.AddAsset("PhysicPancake", new GameObject("PhysicPancake"));
        pancake.tag = "Cake";
        pancake.AddComponent<SpriteRenderer>();
        pancake.AddComponent<Animator>();
        GameObject coin = Host.AddAsset("Coin", new GameObject("Coin"));
        Image divider = Host.AddAsset("Divider", Add<Image>("Divider").gameObject).GetComponent<Image>();
        Image image = Add<Image>("RoulettePart");
        Text text = Add<Text>("Text", image.gameObject);
        Image icon = Add<Image>("Icon", image.gameObject);
        // The slice prefab has an Image root with Text and Icon children, which Set writes into
        // RoulettePart's non-public fields.
        RoulettePart slice = Host.AddAsset("RoulettePart", image.gameObject).AddComponent<RoulettePart>();
        Set(slice, "partImage", image, "partText", text, "partIcon", icon);

        Host.RegisterScene("DieGame", () =>
        {
            MainCamera();
            Global.PhysicPancake = pancake;
            Global.MyPancakes = new List<GameObject>();
            (Global.Player = new GameObject("Player")).AddComponent<SpriteRenderer>().color = new Color(1f, 0.8f, 0.3f);
            (Global.Arrow = Ui("Arrow")).transform.position = new Vector3(540f, 1400f, 0f);
            (Global.Hb = new GameObject("Hb")).SetActive(false);
            (Global.Panel = new GameObject("Panel")).SetActive(false);
            Global.BestScore = Add<Text>("BestScore").gameObject;
            Global.CurrentScore = Add<Text>("CurrentScore").gameObject;
            (Global.Originpos = new GameObject("Originpos").transform).position = new Vector3(0f, -4f, 0f);
            (Global.PanScore = Add<Text>("PanScore")).text = "0";
            Global.VideoPanel = new GameObject("VideoPanel");
            Global.EventSys = new GameObject("EventSystem", typeof(EventSystem));

            // The drag button sits at screen (540, 300), well below the arrow at y 1400; its first
            // child "Shade" is the image whose alpha the drop fact checks.
            Image button = Add<Image>("DragButton");
            button.transform.position = new Vector3(540f, 300f, 0f);
            button.transform.localScale = Vector3.one * 0.56f;
            Add<Image>("Shade", button.gameObject);
            Drag = button.gameObject.AddComponent<DragPancke>();
            Drag.PanScore = Global.PanScore;
            // DragPancke gets the AudioSource on the camera that also carries Global.
            Drag.cameraMain = Global.GetComponent<AudioSource>();
            Drag.dragBtnClip = new AudioClip();
        });

        Host.RegisterScene("DieDieLeMain", () =>
        {
            MainCamera();
            Music = new GameObject("Music", typeof(AudioSource)).AddComponent<AudioManager_die>();
            (Best = Add<Text>("Best")).gameObject.AddComponent<BestScoreinit>();
            Add<Text>("MyCoins").tag = "MyCoins";

            // The wheel starts inactive, so its setup waits until a fact activates it.
            GameObject wheel = Ui("Roulette");
            wheel.SetActive(false);
            Wheel = wheel.AddComponent<RouletteUI>();
            Wheel.coinsPrefab = coin;
            Wheel.targetPos = Ui("Target", wheel).transform;
            Wheel.originPos = Ui("Origin", wheel).transform;
            Wheel.parentsPos = Ui("Coins", wheel).transform;
            Wheel.coinText = Add<Text>("CoinText", wheel);
            UnityAction[] actions = { Wheel.RewardOfAddCoinsOne, Wheel.RewardOfAddCoinsTwo, Wheel.RewardOfAddCoinsThree };
            // Three rewards of 100, 200 and 300 with probabilities 0.5, 0.3 and 0.2, summing to 1;
            // each UnityEvent calls the matching RewardOfAddCoins method.
            RouletteUI.RewardData[] rewards = new RouletteUI.RewardData[3];
            for (int i = 0; i < 3; i++)
            {
                rewards[i] = new RouletteUI.RewardData { probability = new[] { 0.5f, 0.3f, 0.2f }[i], text = (i + 1) * 100 + "", subText = "金币", PartBasePrefab = slice, action = new UnityEvent() };
                rewards[i].action.AddListener(actions[i]);
            }
            // Set takes name and value pairs for RouletteUI's private instance fields.
            Set(Wheel, "StartSpinButton", Spin = Add<Button>("Start", wheel), "BackButton", Back = Add<Button>("Back", wheel), "roulettePartitionPrefab", divider, "rewards", rewards);
            Set(Wheel, "rouletteRotaterBase", Rotater = Ui("Rotater", wheel).transform, "RewardViewBase", View = Ui("RewardView", wheel).transform);
            Set(Wheel, "RewardViewIcon", Add<Image>("Icon", View.gameObject), "RewardViewName", ViewName = Add<Text>("Name", View.gameObject));
        });
    }

    /// <summary>
    /// One PointerEventData serves begin, drag and end; the mouse moves to screen y before OnDrag,
    /// and the 2 seconds after release let the pancake settle before a fact asserts.
    /// </summary>
    public static void DragTo(float y)
    {
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        Drag.OnBeginDrag(pointer);
        Host.SetMousePosition(new Vector3(540f, y, 0f));
        Run(0.05f);
        Drag.OnDrag(pointer);
        Run(0.2f);
        Drag.OnEndDrag(pointer);
        Run(2f);
    }

    /// <summary>
    /// Steps whole 0.05-second frames; the 0.001 margin stops float drift from adding one, so
    /// Run(0.1f) gives two frames (t 0 and 0.05), and any time above 0.001 gives at least one.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 0.001f; t += 0.05f)
        {
            Host.Frame(0.05f);
        }
    }

    /// <summary>
    /// Each scene gets a camera at z -10 carrying a new Global, its Service, three coin counters
    /// and the two video buttons, and Global is reassigned on each load.
    /// </summary>
    private static void MainCamera()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Global = camera.AddComponent<Global>();
        Global.service = camera.AddComponent<Service>();
        Global.coinCount = Add<Text>("CoinCount");
        Global.coinCount2 = Add<Text>("CoinCount2");
        Global.coinCount3 = Add<Text>("CoinCount3");
        Global.ThreeVideoBtn = new GameObject("ThreeVideoBtn");
        Global.PanBtn = new GameObject("PanBtn");
    }

    private static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Ui(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// parent?.transform leaves a null parent at the scene root.
    /// </summary>
    private static GameObject Ui(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent?.transform;
        return go;
    }

    /// <summary>
    /// Assigns each name and value pair by reflection to a non-public instance field; pairs must
    /// come in twos, and a misspelled name makes GetField return null, so SetValue throws.
    /// </summary>
    private static void Set(object target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            target.GetType().GetField((string)pairs[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, pairs[i + 1]);
        }
    }
}
