/*
 * Shows level progress: the fill image tracks the furthest x the object named part-3 has reached,
 * as a fraction of the Finish-tagged object's x, and two labels show numbers built from the stored
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGame : MonoBehaviour {

    public Image fillImg;

    public Text currentLvl;

    public Text nextLvl;

    GameObject player;

    GameObject endPoint;

    float playerPosX;

    void Start () {
        player = GameObject.Find("part-3");

        endPoint = GameObject.FindGameObjectWithTag("Finish");

        // The stored level is negated before display, and the next label shows that value plus
        // one.
        int cur = -PlayerPrefs.GetInt("level", 0);

        currentLvl.text = (cur).ToString();

        nextLvl.text = (cur + 1).ToString();
    }
	
	// Update is called once per frame
	void Update () {


        // Only forward movement updates the bar, so the fill never shrinks.
        if ( player.transform.position.x <= playerPosX)
        {
            return;
        }

        playerPosX = player.transform.position.x;

        float r = Mathf.Min(1f, playerPosX / endPoint.transform.position.x);


        fillImg.fillAmount = r;




    }


}
