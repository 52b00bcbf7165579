/*
 * Extends the level upward as the player scores. Each scored landing asks for one pod 2.6 above
 * the last after 0.7 s and may drop a coin, and every third pod triggers a new wall section 15
 * above the last. lastPod and lastWalls must already point at scene objects, since each spawn
 * reads their height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spawnObjects : MonoBehaviour
{
    public GameObject walls;
    public GameObject pod1;
    public GameObject pod2;
    public GameObject lastPod;
    public GameObject lastWalls;
    public GameObject coin;
    private int podCount;
    private int podsRandom;
    // Start is called before the first frame update
    void Start()
    {
        podCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (podCount >= 3)
        {
            lastWalls = Instantiate(walls, new Vector3(0, lastWalls.transform.position.y + 15, 6.7f), Quaternion.identity);
            podCount = 0;
        }
    }
    public void spawCoin()
    {
        // Range(0, 11) yields 0 to 10, so a coin appears on 1 landing in 11. It is placed before
        // the delayed pod, so it sits relative to the previous lastPod.
        if (Random.Range(0, 11) == 5)
        {
            Instantiate(coin, new Vector3(0, lastPod.transform.position.y + 8.3f, 5.8f), Quaternion.Euler(-90, 0, 0));
        }
    }
    public void spawnPodsDelay()
    {
        StartCoroutine(spawnPods());
    }
    IEnumerator spawnPods()
    {
        yield return new WaitForSeconds(0.7f);
        podsRandom = Random.Range(0, 5);
        // Only a 4 out of 0 to 4 picks pod2, a 1-in-5 chance. pod2 draws from the three pod1
        // speeds and pod1 from the four pod2 speeds.
        if (podsRandom >= 4)
        {
            lastPod = Instantiate(pod2, new Vector3(0, lastPod.transform.position.y + 2.6f, 5.8f), Quaternion.Euler(0, 0, 0));
            lastPod.GetComponent<Animator>().speed = gameManager.pod1AnimationSpeed[Random.Range(0, 3)];
            podCount += 1;
        }
        else
        {
            lastPod = Instantiate(pod1, new Vector3(0, lastPod.transform.position.y + 2.6f, 5.8f), Quaternion.identity);
            lastPod.GetComponent<Animator>().speed = gameManager.pod2AnimationSpeed[Random.Range(0, 4)];
            podCount += 1;
        }
    }
}
