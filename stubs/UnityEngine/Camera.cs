// Stand-in for Unity's Camera: Camera.main, the background colour, and an orthographic mapping from screen
// pixels to the world.
using System;

namespace UnityEngine
{
    /// <summary>
    /// main scans every engine object for an active, MainCamera-tagged one with an enabled Camera.
    /// Screen points are mapped using only orthographicSize and the screen's aspect.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1f);

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        foreach (Camera camera in go.GetComponents<Camera>())
                        {
                            if (camera.enabled)
                            {
                                return camera;
                            }
                        }
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float x = (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }
}
