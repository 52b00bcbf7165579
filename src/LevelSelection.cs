/*
 * Builds the level-select screen: on Start each listed level object gets its star display set from
 * the PlayerPrefs flags written on level completion, then its Image is tinted white. Clicking a
 * level button loads the scene whose name is the button's name plus 1000.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelSelection : MonoBehaviour
{
    public List<GameObject> levelsGO;
   
   
    void Start()
        {
            GettingAllLevelsGO();
        }

        public void LevelButtonClick()
        {
            // Uses the clicked object's name as the level number, so a button named "5" loads
            // scene "1005"; a non-numeric name makes int.Parse throw.
            string lvl = (int.Parse(EventSystem.current.currentSelectedGameObject.name) + 1000).ToString();
            SceneManager.LoadScene(lvl);
        }
       
        public void GettingAllLevelsGO()
        {
            settingLevelsStar();
            settingLevels();
        }
        public void settingLevelsStar()
        {
            for (int i = 0; i < levelsGO.Count; i++)
            {
                // Entry i is unlocked when "Level-" + (1000 + i) holds 1; a missing key reads as
                // 0.
                if (PlayerPrefs.GetInt("Level-" + (1000 + i)).ToString() == "1")
                {
                    // Child 1's three stars are all shown and child 2's hidden, then child 2's
                    // stars are re-shown from the front up to a stored count of 1 to 3; any other
                    // count leaves them hidden.
                    for (int j = 0; j < 3; j++)
                    {
                        levelsGO[i].transform.GetChild(2).GetChild(j).gameObject.SetActive(false);
                        levelsGO[i].transform.GetChild(1).GetChild(j).gameObject.SetActive(true);
                    }
                    if (PlayerPrefs.GetInt("Star" + (1000 + i)) == 3)
                    {
                        levelsGO[i].transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                        levelsGO[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
                        levelsGO[i].transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
                    }
                    else if (PlayerPrefs.GetInt("Star" + (1000 + i)) == 2)
                    {
                        levelsGO[i].transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                        levelsGO[i].transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
                    }
                    else if (PlayerPrefs.GetInt("Star" + (1000 + i)) == 1)
                    {
                        levelsGO[i].transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                    }


                   

                }
                else
                {
                // Locked entries hide both star rows.
                for (int j = 0; j < 3; j++)
                {
                    levelsGO[i].transform.GetChild(2).GetChild(j).gameObject.SetActive(false);
                    levelsGO[i].transform.GetChild(1).GetChild(j).gameObject.SetActive(false);
                }
                }
            }
        }
    public void settingLevels()
    {
        for (int i = 0; i < levelsGO.Count; i++)
        {
            levelsGO[i].GetComponent<Image>().color = Color.white;
        }
    }
    public void OnBackButton()
    {
        SceneManager.LoadScene("game2_red");
    }
}
