/*
 * Runs the character-select row. Saved unlocks decide which jellies are spawned, the row slides in
 * steps of 1.5, and whatever sits at x 0 is the current pick. The jelly list caches every object
 * tagged jellyCube and must be refreshed with CheckJellys whenever one is spawned or removed. Taps
 * go through a raycast. A centred question mark buys the next character with saved coins. Any
 * other hit either slides the row or saves the centred jelly's name, which Start uses to centre it
 * again on the next load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class choseChracter : MonoBehaviour
{
    public GameObject lockedCharacter;
    public GameObject tapTopPlay;
    public GameObject unlockCharacter;
    public GameObject[] characterJelly;
    public GameObject[] characters;
    public float xPos;
    public bool startGame;
    public int x;
    public int i;
    public List<GameObject> jelly;
    private RaycastHit hit;
    private Ray ray;

    void Start()
    {
        unlockCharacter.SetActive(false);
        // character counts unlocks from 0 to 3. Each branch lays the unlocked entries of
        // characterJelly, from index 1 up, at x 1.5, 3 and 4.5, followed by the locked question
        // mark while fewer than 3 are unlocked. For 2: characterJelly[1] at 1.5, [2] at 3, and the
        // question mark at 4.5.
        if (PlayerPrefs.GetInt("character") == 0)
        {
            Instantiate(lockedCharacter, new Vector3(1.5f, 0.535f, 5.7f), Quaternion.Euler(-90, -180, 0));
        }
        else if (PlayerPrefs.GetInt("character") == 1)
        {
            Instantiate(characterJelly[PlayerPrefs.GetInt("character")], new Vector3(1.5f, 0.535f, 5.7f), Quaternion.identity);
            Instantiate(lockedCharacter, new Vector3(3f, 0.535f, 5.7f), Quaternion.Euler(-90, -180, 0));
        }
        else if (PlayerPrefs.GetInt("character") == 2)
        {
            Instantiate(characterJelly[PlayerPrefs.GetInt("character") - 1], new Vector3(1.5f, 0.535f, 5.7f), Quaternion.identity);
            Instantiate(characterJelly[PlayerPrefs.GetInt("character")], new Vector3(3f, 0.535f, 5.7f), Quaternion.identity);
            Instantiate(lockedCharacter, new Vector3(4.5f, 0.535f, 5.7f), Quaternion.Euler(-90, -180, 0));
        }
        else if (PlayerPrefs.GetInt("character") == 3)
        {
            Instantiate(characterJelly[PlayerPrefs.GetInt("character") - 2], new Vector3(1.5f, 0.535f, 5.7f), Quaternion.identity);
            Instantiate(characterJelly[PlayerPrefs.GetInt("character") - 1], new Vector3(3f, 0.535f, 5.7f), Quaternion.identity);
            Instantiate(characterJelly[PlayerPrefs.GetInt("character")], new Vector3(4.5f, 0.535f, 5.7f), Quaternion.identity);
        }
        jelly = new List<GameObject>();
        CheckJellys();
        xPos = 0;
        jelly.Clear();
        characters = GameObject.FindGameObjectsWithTag("jellyCube");
        foreach (GameObject temp in characters)
        {
            jelly.Add(temp);
        }

        // Leaves i at the index whose name equals the saved one, or at jelly.Count when none
        // matches.
        for (i = 0; i < jelly.Count; i++)
        {
            if (jelly[i].name == PlayerPrefs.GetString("chosenCharacter"))
            {
                break;
            }
        }

        // Shifts the whole row left 1.5 at a time until that object sits at x 0, so a jelly at 3
        // needs two steps. The exact comparison depends on every x being a multiple of 1.5. With
        // nothing saved, i ends past the list and the row stays as it is.
        while (i < jelly.Count && jelly[i].transform.position.x != 0)
        {
            for (int j = 0; j < jelly.Count; j++)
            {
                jelly[j].transform.position = new Vector3(jelly[j].transform.position.x - 1.5f, jelly[j].transform.position.y, jelly[j].transform.position.z);
            }
        }
    }
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider != null)
                {
                    if (jelly.Contains(hit.collider.gameObject))
                    {
                        // Buying needs the question mark to be centred and the saved coins to
                        // reach characterPrice (100). With 1 unlocked and 250 coins, coins drop to
                        // 150 and character becomes 2. characterJelly[2] appears at x 0 and the
                        // question mark moves right to 1.5, leaving the new jelly centred.
                        if (hit.collider.transform.position.x == 0 && hit.collider.name == "questionMark(Clone)" && PlayerPrefs.GetInt("character") <= 3 && PlayerPrefs.GetInt("totalCoins") >= gameManager.characterPrice)
                        {
                            PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - gameManager.characterPrice);
                            Camera.main.GetComponent<tapToPlay>().updateCoins();
                            PlayerPrefs.SetInt("character", PlayerPrefs.GetInt("character") + 1);
                            PlayerPrefs.Save();
                            Instantiate(characterJelly[PlayerPrefs.GetInt("character")], new Vector3(hit.collider.transform.position.x, 0.535f, 5.7f), Quaternion.identity);
                            hit.collider.transform.position = new Vector3(hit.collider.transform.position.x + 1.5f, hit.collider.transform.position.y, hit.collider.transform.position.z);
                            CheckJellys();
                        }
                        else
                        {
                            MoveJellys();
                        }
                    }
                }
            }
            else if (EventSystem.current.IsPointerOverGameObject())
            {

            }
        }
        // Once 3 are unlocked, the question mark is removed each frame. Destroy takes effect at
        // the end of the frame, so the refresh here can still list it; the next frame's refresh
        // drops it.
        if (PlayerPrefs.GetInt("character") >= 3)
        {
            Destroy(GameObject.Find("questionMark(Clone)"));
            CheckJellys();
        }
        // Whichever object sits exactly at x 0 sets the panels: a jelly shows tap-to-play and
        // hides unlock, and the question mark does the reverse.
        foreach (GameObject temp in jelly)
        {
            if (temp.transform.position.x == 0)
            {
                if (temp.gameObject.name != "questionMark(Clone)")
                {
                    startGame = false;
                    tapTopPlay.SetActive(true);
                    unlockCharacter.SetActive(false);
                }
                else
                {
                    startGame = true;
                    tapTopPlay.SetActive(false);
                    unlockCharacter.SetActive(true);
                }
            }
        }
    }
    public void CheckJellys()
    {
        jelly.Clear();
        characters = GameObject.FindGameObjectsWithTag("jellyCube");
        foreach (GameObject temp in characters)
        {
            jelly.Add(temp);
        }
    }
    void MoveJellys()
    {
        Vector3 screenPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        // Direction follows the tap's side of the screen, not which jelly was hit. The right half
        // shifts the row 1.5 left, the left half 1.5 right, and a tap exactly at the middle moves
        // nothing.
        if (hit.collider.transform.position.x != 0)
        {
            if (screenPos.x > 0.5f)
            {
                xPos += -1.5f;
            }
            else if (screenPos.x < 0.5f)
            {
                xPos += 1.5f;
            }
            foreach (GameObject temp in jelly)
            {
                temp.transform.position = new Vector3(temp.transform.position.x + xPos, 0.535f, 5.7f);
            }
            // Reset after each use so steps never add up across taps.
            xPos = 0;
        }
        else if (hit.collider.transform.position.x == 0 && hit.collider.name != "questionMark(Clone)")
        {
            // The centred jelly's name is saved as the chosen one, which Start centres again.
            PlayerPrefs.SetString("chosenCharacter", hit.collider.name);
            PlayerPrefs.Save();
        }
    }
}
