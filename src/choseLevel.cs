/*
 * Drives a level-select screen. Start picks one of four jgameManager colour palettes at random,
 * tints the texture and splash materials with its first colour, and copies the level buttons into
 * a list. Update repaints each button every frame from saved PlayerPrefs unlock and selection
 * values. randomColor recolours a splash later, so it needs mainColor set by Start first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class choseLevel : MonoBehaviour {

    public GameObject []level;
    public Color32 []mainColor;
    public Material textureMaterial;
    public Material splashMaterial;

    public List<GameObject> levels = new List<GameObject>();


    public Sprite[] level0;
    public Sprite[] level1;
    public Sprite[] level2;
    public Sprite[] level3;


    private RaycastHit hit;
    private Ray ray;
    private string color;

    /// <summary>
    /// Palette names; the random index in Start maps 0 to color0 through 3 to color3.
    /// </summary>
    List<string> randomrcolor = new List<string>();

    // Use this for initialization
    void Start() {

        randomrcolor.Add("color0");
        randomrcolor.Add("color1");
        randomrcolor.Add("color2");
        randomrcolor.Add("color3");

        // Integer Random.Range excludes its upper bound, so k is 0 to 3. For k = 2, color is
        // color2 and both materials get (255, 94, 14).
        int k = Random.Range(0, 4);
        if(PlayerPrefs.GetString("color").Length <= 3){
            PlayerPrefs.SetString("color", "color0");
            PlayerPrefs.Save();
        }
        color = randomrcolor[k];

        if (color == "color0")
        {
            mainColor = jgameManager.color0;
        }
        if (color == "color1")
        {
            mainColor = jgameManager.color1;
        }
        if (color == "color2")
        {
            mainColor = jgameManager.color2;
        }
        if (color == "color3")
        {
            mainColor = jgameManager.color3;
        }
        textureMaterial.SetColor("_Color", mainColor[0]);
        splashMaterial.SetColor("_Color", mainColor[0]);

        checkLevelList();

    }

    // Update is called once per frame
    void Update() {

        // Level 0 counts as open when its key is 0, which GetInt also returns for an absent key,
        // while levels 1 to 3 need their key set to 1. An open button shows sprite [0], hides its
        // first child and is tagged level, and the selected one shows sprite [1].
        if (PlayerPrefs.GetInt("level0") == 0)
        {
            level[0].GetComponent<Image>().sprite = level0[0];
            level[0].transform.GetChild(0).gameObject.SetActive(false);
            level[0].gameObject.tag = "level";
            if (PlayerPrefs.GetInt("levelSelect") == 0) {
                level[0].GetComponent<Image>().sprite = level0[1];
            }
        }
        if (PlayerPrefs.GetInt("level1") == 1)
        {
            level[1].GetComponent<Image>().sprite = level1[0];
            level[1].transform.GetChild(0).gameObject.SetActive(false);
            level[1].gameObject.tag = "level";
            if (PlayerPrefs.GetInt("levelSelect") == 1) {
                level[1].GetComponent<Image>().sprite = level1[1];
            }
        }
        if (PlayerPrefs.GetInt("level2") == 1)
        {
            level[2].GetComponent<Image>().sprite = level2[0];
            level[2].transform.GetChild(0).gameObject.SetActive(false);
            level[2].gameObject.tag = "level";
            if (PlayerPrefs.GetInt("levelSelect") == 2) {
                level[2].GetComponent<Image>().sprite = level2[1];
            }
        }
        if (PlayerPrefs.GetInt("level3") == 1)
        {
            level[3].GetComponent<Image>().sprite = level3[0];
            level[3].transform.GetChild(0).gameObject.SetActive(false);
            level[3].gameObject.tag = "level";
            if (PlayerPrefs.GetInt("levelSelect") == 3) {
                level[3].GetComponent<Image>().sprite = level3[1];
            }
        }

    }

    /// <summary>
    /// ColorRandom must be 0 to 3, as each palette holds four colours. Renderer.material gives the
    /// child its own material instance, while the shared splashMaterial is also changed.
    /// </summary>
    public void randomColor(GameObject splash,int ColorRandom)
    {
        splash.gameObject.transform.GetChild(0).GetComponent<Renderer>().material.SetColor("_Color",mainColor[ColorRandom]);

        splashMaterial.SetColor("_Color", mainColor[ColorRandom]);
    }




    /// <summary>
    /// Clearing first stops repeated calls from adding each level twice.
    /// </summary>
    public void checkLevelList() {
        levels.Clear();

        foreach(GameObject itemLevel in level) {
            levels.Add(itemLevel);
        }
    }

}
