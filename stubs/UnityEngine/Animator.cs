// Stand-in for Unity's Animator: parameters kept by name, the state last given to Play, and the speed.
// Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unset parameter names read as 0 or false. GetCurrentAnimatorStateInfo ignores the layer
    /// index.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        [System.NonSerialized] private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [System.NonSerialized] private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [System.NonSerialized] private string state = string.Empty;

        public void SetInteger(string name, int value)
        {
            ints[name] = value;
        }

        public int GetInteger(string name)
        {
            return ints.TryGetValue(name, out int value) ? value : 0;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }
}
