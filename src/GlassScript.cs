/*
 * Breaks a glass when its trigger meets a Platform- or Ground-tagged object. It spawns the pieces
 * prefab, drops the grandparent object from GameManager's list and destroys it, then plays sounds.
 * Once the list is empty, it calls WaitWin on ButtonCanvas by name after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlassScript : MonoBehaviour {
    public GameObject glassPieces;
    private ButtonCanvas buttonScript;
    private GameManager1 gm;
    private BallManager bm;

    void Start () {
        buttonScript = GameObject.Find("ButtonCanvas").GetComponent<ButtonCanvas>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager1>();
        bm = FindObjectOfType<BallManager>();
	}

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Platform" || other.gameObject.tag == "Ground") {
            GlassBreak();
        }
    }

    public void GlassBreak() {
        Instantiate(glassPieces, transform.position, transform.rotation);
        // The list holds the grandparent object, so that object is removed from the list before it
        // is destroyed.
        gm.glasses.Remove(transform.parent.parent.gameObject);
        Destroy(transform.parent.transform.parent.gameObject);
        // The bounce is a one-shot, so the clip swap on the same source does not cut it off.
        gm.audioManager.PlayOneShot(gm.ballBounce);
        gm.audioManager.clip = gm.glassbreak;
        gm.audioManager.Play();
        if (gm.glasses.Count <= 0) {
            buttonScript.Invoke("WaitWin", 2f);
        }
    }
}
