// Stand-in for Unity's Input: what the host set for this frame (mouse position, buttons and keys pressed
// down, touches).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<int> buttonsNext = new HashSet<int>();
        private static readonly HashSet<int> buttons = new HashSet<int>();
        private static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly List<Touch> touchesNext = new List<Touch>();
        private static readonly List<Touch> touches = new List<Touch>();

        /// <summary>
        /// Unity updates this from the real pointer every frame; here it keeps the host's last
        /// value until Clear.
        /// </summary>
        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttons.Contains(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        internal static void PressButton(int button)
        {
            buttonsNext.Add(button);
        }

        internal static void PressKey(KeyCode key)
        {
            keysNext.Add(key);
        }

        internal static void AddTouch(TouchPhase phase)
        {
            // Only the phase is set, whereas Unity's touches also report position and finger id.
            Touch touch = new Touch();
            touch.phase = phase;
            touchesNext.Add(touch);
        }

        internal static void BeginFrame()
        {
            buttons.UnionWith(buttonsNext);
            keys.UnionWith(keysNext);
            touches.AddRange(touchesNext);
            buttonsNext.Clear();
            keysNext.Clear();
            touchesNext.Clear();
        }

        internal static void EndFrame()
        {
            buttons.Clear();
            keys.Clear();
            touches.Clear();
        }

        internal static void Clear()
        {
            BeginFrame();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }
}
