// Part of the engine stand-in: the hidden player loop that runs the scripts as Unity would. It holds the
// scene's objects, the Start queue, coroutines, Invoke calls, pending destroys, scenes and assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> buildOrder = new List<string>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static string sceneName = string.Empty;
        internal static int sceneIndex = -1;
        internal static string pendingScene;
        internal static bool building;
        internal static double time;
        internal static float deltaTime;
        internal static float timeScale = 1f;
        internal static int frame;
        internal static long sequence;

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        /// <summary>
        /// FixedUpdate runs exactly once per frame here, with the same scaled step as Update,
        /// whereas Unity runs it zero or more times per frame on a fixed timestep.
        /// </summary>
        internal static void Frame(float seconds)
        {
            RunDestroys();
            frame++;
            deltaTime = seconds * timeScale;
            time += deltaTime;
            Input.BeginFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
            RunStarts();
            Broadcast("FixedUpdate");
            Broadcast("Update");
            RunCoroutines();
            RunInvokes();
            Broadcast("LateUpdate");
            RunDestroys();
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour b in pendingStarts.ToArray())
            {
                if (b.destroyed)
                {
                    pendingStarts.Remove(b);
                }
                else if (b.isActiveAndEnabled && !b.started)
                {
                    pendingStarts.Remove(b);
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    Call(b, message);
                }
            }
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[(type, name, args)] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null && args.Length == 1)
            {
                m = Find(b.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(b, args);
                // Any message method that returns IEnumerator is started as a coroutine, Update
                // included; Unity accepts a coroutine only for some messages, such as Start.
                if (result is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (building || b.destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabledFlag && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
                if (!b.started && !pendingStarts.Contains(b))
                {
                    pendingStarts.Add(b);
                }
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(root, list);
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list);
            }
        }

        internal static void Activate(GameObject root)
        {
            if (building || !root.activeInHierarchy)
            {
                return;
            }
            foreach (GameObject go in Tree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        Wake(b);
                    }
                }
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        Disable(b);
                    }
                }
            }
            foreach (Coroutine c in coroutines)
            {
                if (!c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.done = true;
                return;
            }
            object current = c.routine.Current;
            c.waitFor = null;
            c.waitUntil = -1;
            // Only WaitForSeconds, Coroutine and IEnumerator get special waits here. Any other
            // yielded value, null included, resumes next frame. In Unity, WaitForEndOfFrame
            // resumes later in the same frame and WaitUntil keeps waiting on its condition.
            c.waitFrame = frame;
            if (current is WaitForSeconds wait)
            {
                c.waitUntil = time + wait.seconds;
            }
            else if (current is Coroutine other)
            {
                c.waitFor = other;
            }
            else if (current is IEnumerator nested)
            {
                c.waitFor = StartCoroutine(c.owner, nested);
            }
        }

        private static bool Ready(Coroutine c)
        {
            if (c.waitFor != null)
            {
                return c.waitFor.done;
            }
            if (c.waitUntil >= 0)
            {
                return time + 1e-6 >= c.waitUntil;
            }
            return frame > c.waitFrame;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (Ready(c))
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void RunInvokes()
        {
            foreach (var entry in invokes.ToArray())
            {
                if (time + 1e-6 >= entry.due)
                {
                    invokes.Remove(entry);
                    if (!entry.owner.destroyed)
                    {
                        if (!Call(entry.owner, entry.method))
                        {
                            Debug.LogError("Trying to Invoke method: " + entry.owner.GetType().Name + "." + entry.method + " couldn't be called.");
                        }
                    }
                }
            }
        }

        private static void RunDestroys()
        {
            foreach (var entry in destroys.ToArray())
            {
                if (time + 1e-6 >= entry.due)
                {
                    destroys.Remove(entry);
                    DestroyNow(entry.target);
                }
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (target == null)
            {
                return;
            }
            if (target is GameObject go)
            {
                DestroyTree(go);
            }
            else if (target is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                    behaviours.Remove(b);
                    pendingStarts.Remove(b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                target.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject root)
        {
            List<GameObject> tree = Tree(root);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        Disable(b);
                    }
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                }
            }
            Transform parent = root.transform.parentT;
            if (!ReferenceEquals(parent, null))
            {
                parent.children.Remove(root.transform);
                root.transform.parentT = null;
            }
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour b)
                    {
                        behaviours.Remove(b);
                        pendingStarts.Remove(b);
                    }
                }
                objects.Remove(go);
            }
        }

        internal static void MakeAsset(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                go.inScene = false;
                objects.Remove(go);
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        behaviours.Remove(b);
                        pendingStarts.Remove(b);
                    }
                }
            }
        }

        // Destroys every root object with its callbacks; those kept by DontDestroyOnLoad only when asked.
        private static void DestroyRoots(bool alsoKept)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && ReferenceEquals(go.transform.parentT, null) && (alsoKept || !go.dontDestroy))
                {
                    DestroyTree(go);
                }
            }
        }

        internal static void LoadNow(string name)
        {
            DestroyRoots(false);
            sceneName = name;
            // A scene not yet in the build order is appended on its first load, so build indices
            // follow load order, unlike Unity's fixed Build Settings list.
            if (!buildOrder.Contains(name))
            {
                buildOrder.Add(name);
            }
            sceneIndex = buildOrder.IndexOf(name);
            long mark = sequence;
            building = true;
            try
            {
                // A name with no registered builder still unloads the old roots and becomes the
                // current, empty scene; Unity instead logs an error and loads nothing.
                if (scenes.TryGetValue(name, out Action build))
                {
                    build();
                }
            }
            finally
            {
                building = false;
            }
            // Objects made by the builder are woken only after it returns, in creation order by
            // seq, where Unity gives no fixed order between objects.
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.seq >= mark)
                {
                    Wake(b);
                }
            }
        }

        internal static void Reset()
        {
            pendingScene = null;
            building = false;
            DestroyRoots(true);
            objects.Clear();
            behaviours.Clear();
            pendingStarts.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            assets.Clear();
            scenes.Clear();
            buildOrder.Clear();
            sceneName = string.Empty;
            sceneIndex = -1;
            time = 0;
            deltaTime = 0;
            timeScale = 1f;
            frame = 0;
            Input.Clear();
            EventSystems.EventSystem.pointerOver = null;
            PlayerPrefs.DeleteAll();
            Application.ClearLogHandlers();
        }
    }
}
