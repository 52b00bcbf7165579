// The host's part, not Unity's: what the Unity player and editor would do around the scripts. Tests and
// the example run frames, register each scene's build step (which wires the objects as the inspector
// would), load scenes, set the input and the UI object under the pointer, hand in assets, build contacts
// for the physics messages, read the one-shots an AudioSource played, and reset everything between runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static void Frame(float seconds = 1f / 60f)
        {
            Engine.Frame(seconds);
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            Engine.pendingScene = null;
            Engine.LoadNow(name);
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }

        public static void PressMouseButton(int button)
        {
            Input.PressButton(button);
        }

        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        public static void Touch(TouchPhase phase)
        {
            Input.AddTouch(phase);
        }

        public static void SetPointerOverUI(GameObject target)
        {
            EventSystems.EventSystem.pointerOver = target;
        }

        public static T AddAsset<T>(string path, T asset) where T : Object
        {
            if (asset is GameObject go)
            {
                Engine.MakeAsset(go);
            }
            Engine.assets.Add(new KeyValuePair<string, Object>(path, asset));
            return asset;
        }

        public static Collision Collision(Collider other)
        {
            return new Collision(other);
        }

        public static Collision2D Collision2D(Collider2D other)
        {
            return new Collision2D(other);
        }

        public static IReadOnlyList<AudioClip> OneShots(AudioSource source)
        {
            return source.oneShots;
        }

        public static void Reset()
        {
            Engine.Reset();
        }
    }
}
