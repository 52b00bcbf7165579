/*
 * Ends a round by keeping the higher of the saved score and high score, showing both, and on
 * device calling the Android activity's show_Inter_Ad method.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameOver : MonoBehaviour {

    public Text score;
    public Text Hscore;

	private Service_pelvetec service;

    // Use this for initialization
    void Start () {
	

	}

    // Update is called once per frame
    void Update() {
    }

    public void gameOverVoid() {
		

        // A tie leaves highScore unchanged; the score must already be saved in PlayerPrefs.
        if (PlayerPrefs.GetInt("highScore") < PlayerPrefs.GetInt("score")) {
            PlayerPrefs.SetInt("highScore", PlayerPrefs.GetInt("score"));
            PlayerPrefs.Save();
        }
        score.text = "" + PlayerPrefs.GetInt("score");
        Hscore.text = "" + PlayerPrefs.GetInt("highScore");

        // AndroidJavaClass works only in an Android player, so these calls run just when this flag
        // is false.
        if (!Service_pelvetec.UnityEditor)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				activity.Call("show_Inter_Ad");
		}
	}
}
