/*
 * Drives the player cube's jump-and-land loop. A tap while jumpActive is set launches every object
 * tagged springs upward and blocks further taps until a landing. OnCollisionEnter then re-enables
 * the jump and stops all of them. A landing on a fresh pod also scores, retags the pod, raises the
 * camera target, and asks spawnObjects for the next pod and a possible coin. Coin triggers add to
 * the saved coin total, and the score is kept in a field and mirrored to PlayerPrefs, which Start
 * resets to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JellyCube : MonoBehaviour
{
    public bool jumpActive;
    public bool mainMenuState;
    public GameObject[] springs;
    public GameObject jumpParticle;
    public GameObject collParticle;
    public Text scoreText;
    private int score;

    /// <summary>
    /// Refreshed each Update, so the collision handlers and the delayed particle use the position
    /// from the latest frame.
    /// </summary>
    private Vector3 characterPos;
    void Start()
    {
        mainMenuState = true;
        jumpActive = true;
        Camera.main.GetComponent<tapToPlay>().updateCoins();
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {
        characterPos = this.transform.position;
        // Re-queried every frame; the collision handlers reuse whatever this found last.
        springs = GameObject.FindGameObjectsWithTag("springs");
        if (jumpActive && Input.GetMouseButtonDown(0))
        {
            // Cleared before launch so an airborne jump can't be restarted; only a landing sets it
            // back.
            jumpActive = false;
            foreach (GameObject temp in springs)
            {
                temp.GetComponent<Rigidbody>().velocity = new Vector3(0, gameManager.characterJumpForce, 0);
            }
            GameObject.Find("water").GetComponent<water>().playSounds(0);
            StartCoroutine(spawnJumpParticle());
        }
    }
    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "podColl")
        {
            scoreText = GameObject.Find("score").GetComponent<Text>();
            jumpActive = true;
            foreach (GameObject temp in springs)
            {
                temp.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            this.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            // 2.6 matches the vertical gap spawnObjects leaves between pods, so the camera climbs
            // one pod per point.
            Camera.main.GetComponent<cameraFollow>().yPos += 2.6f;
            // Retagging sends a second landing on this pod into the non-scoring branch below.
            coll.gameObject.tag = "oldPodColl";
            Camera.main.GetComponent<spawnObjects>().spawnPodsDelay();
            Camera.main.GetComponent<spawnObjects>().spawCoin();
            score++;
            scoreText.text = "" + score;
            PlayerPrefs.SetInt("score", score);
            PlayerPrefs.Save();
            GameObject.Find("water").GetComponent<water>().playSounds(1);
            Instantiate(collParticle, characterPos, Quaternion.Euler(270, 0, 0));
        }
        else if (coll.gameObject.name == "StartPod" || coll.gameObject.tag == "oldPodColl")
        {
            jumpActive = true;
            foreach (GameObject temp in springs)
            {
                temp.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            this.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            GameObject.Find("water").GetComponent<water>().playSounds(1);
            Instantiate(collParticle, characterPos, Quaternion.Euler(270, 0, 0));
        }
    }
    private void OnTriggerEnter(Collider trig)
    {
        if (trig.gameObject.tag == "coin")
        {
            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + gameManager.coinsCount);
            PlayerPrefs.Save();
            Destroy(trig.gameObject);
            Camera.main.GetComponent<tapToPlay>().updateCoins();
            GameObject.Find("water").GetComponent<water>().playSounds(2);
        }
    }
    /// <summary>
    /// Reads characterPos after the 0.1 s wait, so the particle appears 1.2 above where the cube is
    /// by then, not where the tap happened.
    /// </summary>
    IEnumerator spawnJumpParticle()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(jumpParticle, new Vector3(characterPos.x, characterPos.y + 1.2f, characterPos.z), Quaternion.Euler(90, 0, 0));
    }
}
