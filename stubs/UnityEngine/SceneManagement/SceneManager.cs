// Stand-in for Unity's SceneManager: a load takes effect at the start of the next frame. Build indexes
// follow the order in which scene names are first loaded.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.buildOrder.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
                return;
            }
            Engine.pendingScene = Engine.buildOrder[sceneBuildIndex];
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.sceneName, Engine.sceneIndex);
        }
    }
}
