/*
 * Moves the camera up toward a target height and picks the colour theme for the run. JellyCube
 * raises yPos by 2.6 per scored landing, and Update closes the gap by 0.1 per frame. The static
 * count outlives scene reloads, so the first load uses theme 0 and later loads use a random one of
 * 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class cameraFollow : MonoBehaviour
{
    public float yPos;
    public bool cameraActive = true;
    private Vector3 newPos;
    public Material podMaterial;
    public Material jellyCubeMeterial;
    public int colorRandom;
    public static int count = 0;
    private Text coinsText;
    // Start is called before the first frame update
    void Start()
    {
        newPos = this.transform.position;
        yPos = 1.8f;
        // The int overload of Random.Range excludes 3, giving one index per entry of the
        // three-colour arrays in gameManager.
        colorRandom = Random.Range(0, 3);
        coinsText = GameObject.Find("coins").GetComponent<Text>();
        if (count == 0)
        {
            // tapToPlay colours the score text from colorRandom, so it holds the theme used.
            colorRandom = count;
            colorThePods(count);
            count++;
        }
        else
        {
            colorThePods(colorRandom);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (cameraActive)
        {
            // The climb is frame-based, not time-based: a 2.6 rise takes 26 frames, and the last
            // step can overshoot by under 0.1.
            if (newPos.y < yPos)
            {
                newPos.y += 0.1f;
            }
            this.transform.position = newPos;
        }
    }
    void colorThePods(int colorRandom)
    {
        Camera.main.backgroundColor = gameManager.cameraColor[colorRandom];
        RenderSettings.fogColor = gameManager.fogColor[colorRandom];
        jellyCubeMeterial.SetColor("_Color", gameManager.jellyCubeColor[colorRandom]);
        jellyCubeMeterial.SetColor("_RimColor", gameManager.jellyCubeColor[colorRandom]);
        jellyCubeMeterial.SetColor("_SColor", gameManager.jellyCubeColor[colorRandom]);
        jellyCubeMeterial.SetColor("_LColor", gameManager.jellyCubeColor[colorRandom]);
        podMaterial.SetColor("_Color", gameManager.podsColor[colorRandom]);
        podMaterial.SetColor("_RimColor", gameManager.podsColor[colorRandom]);
        // Themes 0 and 2 get dark grey coin text, and theme 1 gets white.
        if (colorRandom == 0 || colorRandom == 2)
        {
            coinsText.color = new Color32(99, 99, 99, 255);
        }
        else
        {
            coinsText.color = new Color32(255, 255, 255, 255);
        }
    }
}
