// Stand-in for Unity's Behaviour: the enabled flag, which calls OnEnable and OnDisable on scripts.
namespace UnityEngine
{
    /// <summary>
    /// Changing enabled on an active MonoBehaviour calls Engine.Wake or Engine.Disable; setting the
    /// same value does nothing.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Engine.Wake(b);
                    }
                    else
                    {
                        Engine.Disable(b);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && !destroyed && gameObject.activeInHierarchy; }
        }
    }
}
