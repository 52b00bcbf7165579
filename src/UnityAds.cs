/*
 * Registers itself as a static instance kept across scene loads, initializes Unity Ads with
 * gameID, and shows ads for a given zone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


    public class UnityAds : MonoBehaviour
    {
        public static UnityAds instance;
        [SerializeField] string gameID = "YOUR_GAME_ID";
       
        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(this);
            Advertisement.Initialize(gameID);
        }
      
        public void ShowAd(string zone = "")
        {
            // An empty zone is passed to Advertisement.Show as null.
            if (string.Equals(zone, string.Empty))
                zone = null;
            Advertisement.Show(zone);
        }

}
