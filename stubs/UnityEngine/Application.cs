// Stand-in for Unity's Application: the log event, the frame-rate setting, LoadLevel onto the scene
// manager, and OpenURL and Quit, which only log their call.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; } = -1;

        public static int loadedLevel
        {
            get { return SceneManager.GetActiveScene().buildIndex; }
        }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application: OpenURL(" + url + ")");
        }

        public static void Quit()
        {
            Debug.Log("Application: Quit()");
        }

        /// <summary>
        /// Unity raises logMessageReceived itself for every logged message, but in this stub the
        /// event fires only when this method is called.
        /// </summary>
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }

        internal static void ClearLogHandlers()
        {
            logMessageReceived = null;
        }
    }
}
