/*
 * Runs a bounce-and-dive game on a chain of platforms: landing on one bounces the player the way
 * its name points, scores it and asks Update for the next, and a click in the air dives toward it.
 * Update places that platform beyond the last in spawnedObje, shrinks size and spacing every few
 * platforms, sometimes adds a coin, and ends the game below y −0.89. The handlers share
 * playerState, spawnObjeState and random; score and coins go to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class playerScript : MonoBehaviour
{
	//game-related
	
	public GameObject Splash,splashTexture,gameTexture,gameOverMenu,gameMenu,lastGameObje;
	public GameObject spawnObje,coin;
	public bool playerState,spawnObjeState,coinState;
	public int random, spawnScaleInt, ColorRandom, spawnScaleRandom, scoreInt, coinRandom;
	public List<GameObject> spawnedObje = new List<GameObject>();
	public float minRan,maxRan,spawnSpace,spawnTextureScale;
	public string[] spawnObjeName;
	public float spawnScale,zForce,xForce;
	public Text score;
	public AudioClip[] sounds;

	// Use this for initialization
	void Start () {
		// Order matters: 0 forward, 1 back, 2 right, 3 left; the spawned platform's name drives
		// the bounce in OnCollisionEnter.
		spawnObjeName = new string[]  { "forward", "back", "right", "left" };
		spawnScale = 0.7f;
		minRan = 1.7f;
		maxRan = 2.3f;
		Time.timeScale = 0.8f;
		// Integer Random.Range excludes the maximum, so the first difficulty step comes after 5 to
		// 8 platforms.
		spawnScaleRandom = Random.Range(5,9);
		PlayerPrefs.SetInt("score",0);
	}
	
	// Update is called once per frame
	void Update () {
			// playerState is set only by a landing, so one dive per bounce; time runs at 1.2 until
			// the next landing restores 0.8.
			if(playerState && Input.GetMouseButtonDown(0)){
				Camera.main.GetComponent<AudioSource>().PlayOneShot(sounds[1]);
				Time.timeScale = 1.2f;
				GetComponent<Rigidbody>().velocity = new Vector3(xForce, -12, zForce);
				playerState = false;
			}
	                
				if(spawnObjeState){
					coinRandom = Random.Range(0,10);
					spawnScaleInt ++;
					// Difficulty step, e.g. scale 0.7 with spacing 1.7–2.3 becomes 0.65 with
					// 1.6–2.2, plus a new ground colour index 0 to 3.
					if(spawnScaleInt == spawnScaleRandom){
						spawnScaleRandom = Random.Range(6,9);
						spawnScale -= 0.05f;
						minRan -= 0.1f;
						maxRan -= 0.1f;
						ColorRandom = Random.Range(0,4);
						spawnScaleInt = 0;
					}
					spawnSpace = Random.Range(minRan,maxRan);	
					
					// spawnedObje must already hold a starting platform, as its last element is
					// read unchecked.
					lastGameObje = spawnedObje[spawnedObje.Count-1];
					
					// Each block places the platform spawnSpace along the last one's direction
					// (right +x, left −x, forward +z, back −z) and remaps an opposite pick, e.g.
					// left after right becomes back.
					if(lastGameObje.name == "right"){
						if(random == 3){
							random = 1;
						}
						spawnObje = Instantiate(Splash, new Vector3(lastGameObje.transform.position.x + spawnSpace,-1,lastGameObje.transform.position.z ),Quaternion.Euler(-90,90,0));
						spawnObje.name = "" + spawnObjeName[random]; 
						spawnObje.transform.localScale = new Vector3(spawnScale,spawnScale,1.5f);
						spawnObje.gameObject.GetComponent<Animator>().enabled = true;
						spawnObje.gameObject.GetComponent<Animator>().Play("splashDown");
						spawnedObje.Add(spawnObje);
					}	
					if(lastGameObje.name == "left"){
						if(random == 2){
						random = 3;
						}
						spawnObje = Instantiate(Splash, new Vector3(lastGameObje.transform.position.x - spawnSpace,-1,lastGameObje.transform.position.z ),Quaternion.Euler(-90,-90,0));
						spawnObje.name = "" + spawnObjeName[random]; 
						spawnObje.transform.localScale = new Vector3(spawnScale,spawnScale,1.5f);
						spawnObje.gameObject.GetComponent<Animator>().enabled = true;
						spawnObje.gameObject.GetComponent<Animator>().Play("splashDown");
						spawnedObje.Add(spawnObje);
					}										
					if(lastGameObje.name == "forward"){
						if(random == 1){
						random = 0;
						}
						spawnObje = Instantiate(Splash, new Vector3(lastGameObje.transform.position.x,-1,lastGameObje.transform.position.z + spawnSpace ),Quaternion.Euler(-90,-180,0));
						spawnObje.name = "" + spawnObjeName[random]; 
						spawnObje.transform.localScale = new Vector3(spawnScale,spawnScale,1.5f);
						spawnObje.gameObject.GetComponent<Animator>().enabled = true;
						spawnObje.gameObject.GetComponent<Animator>().Play("splashDown");
						spawnedObje.Add(spawnObje);
					}						
					if(lastGameObje.name == "back"){
						if(random == 0){
							random = 1;
				        }
						spawnObje = Instantiate(Splash, new Vector3(lastGameObje.transform.position.x,-1,lastGameObje.transform.position.z - spawnSpace ),Quaternion.Euler(-90,0,0));
						spawnObje.name = "" + spawnObjeName[random]; 
						spawnObje.transform.localScale = new Vector3(spawnScale,spawnScale,1.5f);
						spawnObje.gameObject.GetComponent<Animator>().enabled = true;
						spawnObje.gameObject.GetComponent<Animator>().Play("splashDown");
						spawnedObje.Add(spawnObje);
					}	
					spawnObjeState = false;
				}
		
		// coinRandom is 0 to 9, so a 3 is one draw in ten; the name coin is what OnTriggerEnter
		// checks.
		if(coinRandom == 3){
			GameObject newCoin = Instantiate(coin, new Vector3(spawnObje.transform.position.x, -0.4f, spawnObje.transform.position.z),Quaternion.identity);
			newCoin.gameObject.name = "coin";
			coinRandom = 0;
		
		}
		// Disabling this script stops Update, so game over runs once; Destroy waits for the
		// frame's end, letting the remaining lines run.
		if(gameObject.transform.position.y <= -0.89f){
			Camera.main.GetComponent<followCamera>().enabled = false;
			GetComponent<playerScript>().enabled = false;
			Instantiate(gameTexture, new Vector3(transform.position.x,-1.4f,transform.position.z), Quaternion.Euler(90,0,0));
			Destroy(gameObject);
			gameMenu.SetActive(false);
			gameOverMenu.SetActive(true);
			Camera.main.GetComponent<gameOver>().gameOverVoid();
			GetComponent<playerScript>().enabled = false;
		}
	}

	void OnCollisionEnter(Collision Coll){
		// Unity still sends collision callbacks to a disabled script, so this check stops bounces
		// and scoring after game over.
		if(GetComponent<playerScript>().enabled){
		//player direction
		if(Coll.gameObject.name == "forward"){
			// Bounce up at 12 with 3.5 along the named axis; the stored speed is reused by the
			// dive.
			GetComponent<Rigidbody>().velocity = new Vector3(0,12,3.5f);
			transform.localRotation = Quaternion.Euler(0,-90,0);
			zForce = 3.5f;
			xForce = 0;
			playerState = true;
		}
		if(Coll.gameObject.name == "back"){
			GetComponent<Rigidbody>().velocity = new Vector3(0,12,-3.5f);
			transform.localRotation = Quaternion.Euler(0,90,0);
			zForce = -3.5f;
			xForce = 0;
			playerState = true;
		}
		if(Coll.gameObject.name == "left"){
			GetComponent<Rigidbody>().velocity = new Vector3(-3.5f,12,0);
			transform.localRotation = Quaternion.Euler(0,180,0);
			zForce = 0;
			xForce = -3.5f;
			playerState = true;
		}
		if(Coll.gameObject.name == "right"){
			GetComponent<Rigidbody>().velocity = new Vector3(3.5f,12,0);
			transform.localRotation = Quaternion.Euler(0,-0,0);
			zForce = 0;
			xForce = 3.5f;
			playerState = true;
		}
			//score related and on splash collide
			if(Coll.gameObject.tag == "splash")
			{
				Camera.main.GetComponent<AudioSource>().PlayOneShot(sounds[0]);
				scoreInt ++;
				score.text = "" + scoreInt;
				PlayerPrefs.SetInt("score",scoreInt);
				Coll.gameObject.GetComponent<Animator>().enabled = true;
				
				Coll.gameObject.GetComponent<Animator>().Play("splash");
				// Picks the next platform's direction, which Update may remap.
				random = Random.Range(0,4);
				
				spawnObjeState = true;
				
				spawnTextureScale = Random.Range(0.8f,1.1f);
				GameObject g = Instantiate(splashTexture,new Vector3(Coll.gameObject.transform.position.x,-1.4f,Coll.transform.position.z), Quaternion.Euler(90,0,0)); 
				g.transform.localScale = new Vector3(spawnTextureScale,spawnTextureScale,spawnTextureScale);				
				Camera.main.GetComponent<choseLevel>().randomColor(g,ColorRandom);
				
				Time.timeScale = 0.8f;
				
				// Retagging stops a second contact in the second before destruction from scoring
				// again; the name, so the bounce, stays.
				Coll.gameObject.tag = "destroy";
				Destroy(Coll.gameObject,1);
			}
		}
    }

    void OnTriggerEnter (Collider Trig){
        if(Trig.gameObject.name == "coin"){
            // GetInt returns 0 for a missing key, so the first coin stores 1.
            PlayerPrefs.SetInt("totalCoins",PlayerPrefs.GetInt("totalCoins") + 1);
            PlayerPrefs.Save();
            Destroy(Trig.gameObject);
        }
    }
}
