/*
 * Drives the flow from menu to play to game over. Start looks up UI objects by name and disables
 * gameplay components, so nothing moves until startGame runs. startGame keeps the character at x =
 * 0, destroys the others with particles, and enables the cube, the water and the first pod.
 * Another component sets gameOver, which the next Update turns into the game-over screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class tapToPlay : MonoBehaviour {

	public GameObject mainMenu;

	public GameObject gameMenu;

	public GameObject gameOverMenu;

	public GameObject jellyCube;

	public GameObject water;

	public GameObject firstPod;

	public GameObject deadParticles;

	public bool gameOver;

	public Text highScore;

	public Text score;

	public GameObject[] characters;

	public List<GameObject> jelly;

	private Vector3 characterPos;

	public GameObject backBtn;

	private void Start ()
	{
		this.highScore = GameObject.Find("bestScore").GetComponent<Text> ();
		this.score = GameObject.Find("gameOverScore").GetComponent<Text> ();
		this.water = GameObject.Find("water");
		this.jellyCube = GameObject.FindGameObjectWithTag("jellyCube");
		this.mainMenu = GameObject.Find("mainMenu");
		this.gameMenu = GameObject.Find("gameMenu");
		this.gameOverMenu = GameObject.Find("gameOverMenu");
		this.jellyCube.GetComponent <JellyCube>().enabled = false;
		this.water.GetComponent <water>().enabled = false;
		this.firstPod.GetComponent<Animator>().enabled = false;
		this.mainMenu.SetActive (true);
		this.gameMenu.SetActive (false);
		this.gameOverMenu.SetActive (false);
		this.gameOver = false;
		this.updateCoins ();
	}

	private void Update ()
	{
		// Once gameOver is true, this block runs a single time, because its last step disables
		// this component.
		if(this.gameOver){
			this.gameMenu.SetActive (false);
			this.gameOverMenu.SetActive (true);
			backBtn.SetActive (true);
			// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run any positive score
			// becomes the high score.
			if(PlayerPrefs.GetInt ("highScore") < PlayerPrefs.GetInt ("score"))
			{
				PlayerPrefs.SetInt ("highScore", PlayerPrefs.GetInt ("score"));
				PlayerPrefs.Save ();
			}
			this.score.text = PlayerPrefs.GetInt ("score").ToString ();
			this.highScore.text = PlayerPrefs.GetInt ("highScore").ToString ();
			base.GetComponent <tapToPlay>().enabled = false;
		}
	}

	public void updateCoins ()
	{
		GameObject.Find("coins").GetComponent<Text> ().text = PlayerPrefs.GetInt ("totalCoins").ToString ();
	}

	public void startGame ()
	{
		this.characters = GameObject.FindGameObjectsWithTag ("jellyCube");
		backBtn.SetActive (false);
		foreach (GameObject character in this.characters) {
			// When choseChracter.startGame is already true, the loop changes nothing and jellyCube
			// keeps the object found in Start.
			if (!Camera.main.GetComponent <choseChracter> ().startGame) {
				// Exact comparison. Only a character resting at x = 0 is chosen, and every other
				// tagged character is destroyed.
				if (character.transform.position.x == 0.0) {
					GameObject.Find ("water").GetComponent <water> ().jellyCube = character;
					this.jellyCube = character;
					this.jellyCube.GetComponent <JellyCube> ().enabled = true;
					this.mainMenu.SetActive (false);
					this.water.GetComponent <water> ().enabled = true;
					this.firstPod.GetComponent<Animator> ().enabled = true;
					this.gameMenu.SetActive (true);
					GameObject.Find ("score").GetComponent<Text> ().color = gameManager.jellyCubeColor [Camera.main.GetComponent <cameraFollow> ().colorRandom];
					Camera.main.GetComponent <choseChracter> ().enabled = false;
					PlayerPrefs.SetString ("chosenCharacter", character.name);
					PlayerPrefs.Save ();
				}
				else {
					this.characterPos = character.transform.position;
					Destroy(character);
					Instantiate (this.deadParticles, this.characterPos, Quaternion.Euler (270f, 0f, 0f));
				}
			}
		}
		// Runs after the loop on whichever cube jellyCube now holds, even if no character sat at x
		// = 0.
		this.jellyCube.GetComponent<JellyCube> ().springs = null;
		Camera.main.GetComponent<Service_pelvetec>().CallVideoAppeared();
		Camera.main.GetComponent<Service_pelvetec>().CallCommentAppeared ();
	}

}
