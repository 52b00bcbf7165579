/*
 * Shows the stored "Best" score, or 0 when none is saved, in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreinit : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Text>().text = "最高分数 : " + PlayerPrefs.GetInt("Best", 0);

    }
	

}
