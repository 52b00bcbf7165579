/*
 * Applies a light or dark theme every frame from the saved "lamp" value, mutes this object's audio
 * from the saved "sound" value, and resets the saved "ads" counter once it equals
 * jgameManager.adShow. Start shows the backgame object, finds the Service_pelvetec component on
 * "Main Camera", and starts local-user authentication. It also shows or hides the video and
 * comment buttons from GlobalValue flags and routes their clicks to the service. The public
 * handlers write PlayerPrefs and then load a scene, so theme or counter changes take effect
 * through the next Update in the reloaded scene.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;

using UnityEngine.SocialPlatforms;



public class jUI : MonoBehaviour {

	public static bool UnityEditor = false;



	public GameObject mainMenu;

	public GameObject lampObjes;

	public GameObject turnbackObjes;

	public Material gameObjeMate;

	public Material trailMate;

	public Material shopMeta;

	public Material gameObjeTextureMate;

	

	public UnityEngine.UI.Text splashText;

	public UnityEngine.UI.Text gameOverText;

	public UnityEngine.UI.Text score;

	

	public Sprite[] lampSprite;

	public Sprite[] soundSprite;

	public Sprite[] turnbackSprite;







	/// <summary>
	/// Assigned in Start. The button listeners call it, so it must be found before either button is
	/// clicked.
	/// </summary>
	Service_pelvetec service;



	public UnityEngine.UI.Button VideoBtn;



	public UnityEngine.UI.Button CommentBtn;



	public GameObject backgame;

	public GameObject BackMenu;



	void Start(){

		backgame.SetActive(true);

		//获取服务脚本

		service = GameObject.Find("Main Camera").GetComponent<Service_pelvetec>();



		// The callback ignores the result, so button setup below runs whether or not
		// authentication succeeds.
		Social.localUser.Authenticate ((bool success) => {

		});



		//游戏内视频广告是否弹出

		if (GlobalValue.VideoAppear==1) {

			VideoBtn.gameObject.SetActive (true);

		} else {

			VideoBtn.gameObject.SetActive (false);

		}



		//游戏内评论广告是否弹出

		if (GlobalValue.CommentAppear==1) {

			CommentBtn.gameObject.SetActive (true);

		} else {

			CommentBtn.gameObject.SetActive (false);

		}



		//游戏内视频按联(点击执行里面的程序)

		VideoBtn.onClick.AddListener (delegate() {



			service.CallVideo(1);



		});



		//游戏内评论按联(点击执行里面的程序)

		CommentBtn.onClick.AddListener (delegate() {



			service.CallComment(1);



		});



	}



	void Update () {

		// A "lamp" value of 0 gives the light theme: white background with black materials and
		// text. Any other value gives the dark theme. Each sprite array needs at least two entries
		// because indices 0 and 1 swap between themes.
		if(PlayerPrefs.GetInt("lamp") == 0){

			Camera.main.GetComponent<Camera>().backgroundColor = new Color32(255, 255, 255, 255);

			gameObjeMate.SetColor("_Color", new Color32(0,0,0,255));

			trailMate.SetColor("_Color", new Color32(0,0,0,255));

			// The shop material always takes the opposite colour of the other materials.
			shopMeta.SetColor("_Color", new Color32(255,255,255,255));

			gameObjeTextureMate.SetColor("_Color", new Color32(0,0,0,255));

			

			splashText.GetComponent<Text>().color = new Color32(0,0,0,255);

			gameOverText.GetComponent<Text>().color = new Color32(0,0,0,255);

			score.GetComponent<Text>().color = new Color32(0,0,0,255);

			

			lampObjes.GetComponent<Image>().sprite = lampSprite[0];

			turnbackObjes.GetComponent<Image>().sprite = turnbackSprite[1];

		}else{

			Camera.main.GetComponent<Camera>().backgroundColor = new Color32(0, 0, 0, 255);

			gameObjeMate.SetColor("_Color", new Color32(255,255,255,255));

			trailMate.SetColor("_Color", new Color32(255,255,255,255));

			shopMeta.SetColor("_Color", new Color32(0,0,0,255));

			gameObjeTextureMate.SetColor("_Color", new Color32(255,255,255,255));

			

			splashText.GetComponent<Text>().color = new Color32(255,255,255,255);

			gameOverText.GetComponent<Text>().color = new Color32(255,255,255,255);

			score.GetComponent<Text>().color = new Color32(255,255,255,255);

			

			lampObjes.GetComponent<Image>().sprite = lampSprite[1];

			turnbackObjes.GetComponent<Image>().sprite = turnbackSprite[0];

		}

		

		// Only 0 leaves the AudioSource on this object unmuted; any other saved value mutes it.
		if(PlayerPrefs.GetInt("sound") == 0){

			GetComponent<AudioSource>().mute = false;

		}else{

			GetComponent<AudioSource>().mute = true;

		}

		

		// retry adds one to "ads". When it reaches adShow it returns to 0. With adShow 3, the
		// third retry stores 3, and the first Update after the reload saves 0.
		if(PlayerPrefs.GetInt("ads") == jgameManager.adShow){

			PlayerPrefs.SetInt("ads",0);

			PlayerPrefs.Save();

		}

	}

	

	public void retry(){

		// The value is saved before the scene loads so the count survives the reload.
		PlayerPrefs.SetInt("ads",PlayerPrefs.GetInt("ads")+1);

		PlayerPrefs.Save();

		SceneManager.LoadScene("JumpJump");

	}

	public void lamp(){

		// The value toggles between 0 and 1, and any nonzero value becomes 0. The scene reload
		// lets Update apply the new theme.
		if(PlayerPrefs.GetInt("lamp") == 0){

			PlayerPrefs.SetInt("lamp", 1);

			PlayerPrefs.Save();

			SceneManager.LoadScene("JumpJump");

		}else{

			PlayerPrefs.SetInt("lamp", 0);

			PlayerPrefs.Save();

			SceneManager.LoadScene("JumpJump");

		}

	}

	public void turnback(){

		// Leaves every saved value unchanged.
		SceneManager.LoadScene("Main");

	}







	public void OnBackMenuBtnClick(){

		SceneManager.LoadScene ("JumpJump");

	}









	}
