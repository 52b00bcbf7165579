// Replacement for the Unity Ads service (UnityEngine.Advertisements): Initialize and Show only log their
// call through Debug.Log; no ad is loaded or shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
            Debug.Log("Advertisement: Initialize(" + gameId + ")");
        }

        public static void Show(string placementId)
        {
            Debug.Log("Advertisement: Show(" + placementId + ")");
        }
    }
}
