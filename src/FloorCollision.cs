/*
 * Plays the ball-bounce clip on the shared GameManager audio source when a Player-tagged collider
 * hits this object.
 */
using UnityEngine;

public class FloorCollision : MonoBehaviour {
    private GameManager1 gm;
    private BallManager bm;
    private ButtonCanvas buttonScript;

    void Start () {
	    gm = GameObject.Find("GameManager").GetComponent<GameManager1>();
        bm = FindObjectOfType<BallManager>();
        buttonScript = FindObjectOfType<ButtonCanvas>();
	}

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.collider.tag == "Player") {
            // Replacing the clip interrupts any sound the shared source is playing.
            gm.audioManager.clip = gm.ballBounce;
            gm.audioManager.Play();
        }
    }
}
