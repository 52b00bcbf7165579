// Stand-in for Unity's AnimatorStateInfo: which state an Animator is in.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }
}
