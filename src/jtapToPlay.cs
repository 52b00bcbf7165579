/*
 * Waits on the start screen for a tap that does not land on UI, then launches the player and hands
 * control to playerScript and followCamera. Start finds the menus and player by name, hides the
 * game and game-over menus, and shows jgameManager.gameName. Whenever randomState is set, Update
 * picks one of two mirrored camera placements and names spawnedObje[2] "right" or "left" to match.
 */
using UnityEngine.SceneManagement;

using UnityEngine;

using UnityEngine.UI;


using System.Collections.Generic;

using UnityEngine.EventSystems;



public class jtapToPlay : MonoBehaviour {

	public GameObject gameObje;

	public GameObject gameMenu;

	public GameObject mainMenu;

	public GameObject gameOverMenu;

	public int random;

	public bool randomState;

	public UnityEngine.UI.Text gameName;

	public AudioClip sound;

	public GameObject backgame;



	/// <summary>
	/// GameObject.Find only returns active objects, so the menus are looked up before they are
	/// deactivated.
	/// </summary>
	void Start () {

		gameMenu = GameObject.Find("gameMenu");

		mainMenu = GameObject.Find("mainMenu");

		gameOverMenu = GameObject.Find("gameOverMenu");

		gameMenu.gameObject.SetActive(false);

		gameOverMenu.gameObject.SetActive(false);

		gameObje = GameObject.Find("gameObje");

		gameName.text = ""+jgameManager.gameName;



	}

	

	void Update () {

		if(randomState){

			// The integer upper bound is exclusive, so the result is 0 or 1.
			random = Random.Range(0,2);

			if(random == 0){

				Camera.main.transform.position = new Vector3(-6.5f,0,-6.5f);

				Camera.main.transform.localRotation = Quaternion.Euler(30f,45f,0f);

				gameObje.GetComponent<playerScript>().spawnedObje[2].name = "right";

			}else if (random == 1){

				Camera.main.transform.position = new Vector3(6.5f,0,-6.5f);

				Camera.main.transform.localRotation = Quaternion.Euler(30f,-45f,0f);

				gameObje.GetComponent<playerScript>().spawnedObje[2].name = "left";

			}

			// Clearing the flag makes the pick happen once per time randomState is set.
			randomState = false;

		}

		// The UI check keeps taps on buttons from starting the game.
		if (!IsPointerOverUIObject(Input.mousePosition) && Input.GetMouseButtonDown(0)) {
		backgame.SetActive(false);

		Camera.main.GetComponent<AudioSource>().PlayOneShot(sound);

		gameObje.GetComponent<Rigidbody>().velocity = new Vector3(0,12f,0f);

		mainMenu.gameObject.SetActive(false);

		gameMenu.gameObject.SetActive(true);

		gameObje.GetComponent<playerScript>().enabled = true;

		GetComponent<followCamera>().enabled = true;

		// Disabling this component stops its Update, so later clicks do not relaunch the player.
		GetComponent<jtapToPlay>().enabled = false;

	}



}

	/// <summary>
	/// Raycasts every UI raycaster at the given screen position. It returns true if anything is
	/// hit.
	/// </summary>
	public bool IsPointerOverUIObject(Vector2 screenPosition) {

		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);

		eventDataCurrentPosition.position = new Vector2(screenPosition.x, screenPosition.y);

		List<RaycastResult> results = new List<RaycastResult>();

		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

		return results.Count > 0;

	}







}
