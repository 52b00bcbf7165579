// Stand-in for Unity's EventSystem: the current one, and what the host last clicked. There is no UI
// raycasting: the UI object under the pointer is the one the host names (Host.SetPointerOverUI).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        [System.NonSerialized] private GameObject selected;
        internal static GameObject pointerOver;

        public static EventSystem current
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.activeInHierarchy)
                    {
                        foreach (EventSystem system in go.GetComponents<EventSystem>())
                        {
                            if (system.enabled)
                            {
                                return system;
                            }
                        }
                    }
                }
                return null;
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            this.selected = selected;
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOver != null;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (pointerOver != null)
            {
                raycastResults.Add(new RaycastResult { gameObject = pointerOver });
            }
        }
    }
}
