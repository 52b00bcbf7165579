/*
 * Runs the UI: it switches among the gameplay, end and character panels, shows the score, best
 * score and acorn totals, and handles the buttons. Saved progress is read and written through
 * PlayerPrefs under the key strings held by QGameManager. BtnPlay raises the static OnRestart
 * event so other components reset the round without a scene reload. Score updates arrive from the
 * player through ShowScore. ShowGameOverMenu fills the end panel and spends acorns on locked
 * characters, and ads, videos and review requests go to the service field.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Service_pelvetec_namespace;
using UnityEngine.SceneManagement;

namespace HopIn
{
    public class QMenuManager : MonoBehaviour
    {
        /// <summary>
        /// OnRestart is static, so each subscriber must remove itself before it is destroyed, as
        /// QEventManager does in OnDisable.
        /// </summary>
        public delegate void Action();
		public static event Action OnRestart;

		public static QMenuManager instance = null;

        public GameObject panelGamePlay;
        public GameObject panelEnd;
        public GameObject panelCharacters;

		public GameObject tapToJump;
        public GameObject imgBestScore;
        public GameObject score;
		public GameObject acornQty;
		public GameObject acornQtyEnd;
		public GameObject bestScoreEnd;
		public GameObject bestScoreGame;
		public GameObject plusAcornsVideoAd;
		public GameObject btnVideoAdd;
		public GameObject iconSound;
		public GameObject btnNewCharacter;

		/// <summary>
		/// Acorns needed per character, and also the denominator of the owned/price text on the end
		/// panel.
		/// </summary>
		public int priceForOneCharacter = 100;
		
		public Sprite iconSoundOn;
		public Sprite iconSoundOff;
		public List<Sprite> characterSprites = new List<Sprite>();
        private List<int> acornsAfterVideoAd = new List<int>();

        /// <summary>
        /// Character slots in child order. ShowUnlockCharacter pairs index i with
        /// characterSprites[i], so the two lists must share an order and characterSprites needs at
        /// least as many entries.
        /// </summary>
        private List<GameObject> chidPanelChar = new List<GameObject>();
		private Image imgNewCharacter;
        private Image imgSound;

		private Text txtScore;
        private Text txtAcornQty;
        private Text txtAcornQtyEnd;
		private Text txtBestScoreEnd;
        private Text txtBestScoreGame;
		private Text txtPlusAcorns; 
		private Text txtAddedAcorns; 

		private QGameManager gameManager;
		private Animator animBestScoreEnd;
        private int lastBestScore;
        private int bestScoreTimesHit;
		private int gamesCount;
        private readonly string strBestScoreAnim = "IsNewBest";
        private Color32 colorBestScoreEnd; 
		private CharactersCtrl characterCtrl;

        public int AccornsToAdd { get; private set; }
        public GameObject comment;
        public GameObject video;
        public GameObject HopInVideoIsReward;

        public Service_pelvetec service;

        private void Awake()
        {
            if (instance == null){
                instance = this;
            }

            txtScore = score.GetComponent<Text>();
            imgSound = iconSound.GetComponent<Image>();
            imgNewCharacter = btnNewCharacter.GetComponent<Image>();
            txtAddedAcorns = plusAcornsVideoAd.GetComponent<Text>();

            txtAcornQty = acornQty.GetComponent<Text>();
            txtAcornQtyEnd = acornQtyEnd.GetComponent<Text>();
			txtBestScoreEnd = bestScoreEnd.GetComponent<Text>();
			txtBestScoreGame = bestScoreGame.GetComponent<Text>();

			animBestScoreEnd = bestScoreEnd.GetComponent<Animator>();

            // Keeps the end-panel text's RGB with alpha forced to 255. ShowGameOverMenu applies it
            // when it disables the animator, so the text is fully opaque.
            colorBestScoreEnd = txtBestScoreEnd.color;
            colorBestScoreEnd = new Color32(colorBestScoreEnd.r, colorBestScoreEnd.g, colorBestScoreEnd.b, 255);

			characterCtrl = GetComponent<CharactersCtrl>();

            foreach (RectTransform child in panelCharacters.GetComponent<RectTransform>().transform)
            {
                // Only direct children whose names contain that substring count as slots.
                if (child.name.Contains("Char")){
					chidPanelChar.Add(child.gameObject);
                }
            }   

            acornsAfterVideoAd.Add(20);
            acornsAfterVideoAd.Add(25);
            acornsAfterVideoAd.Add(30);
            acornsAfterVideoAd.Add(35);
            acornsAfterVideoAd.Add(40);
            acornsAfterVideoAd.Add(45);
                      
        }

		// Use this for initialization
		void Start()
		{
            // A GlobalValue flag equal to 1 shows its buttons, and any other value hides them.
            if (GlobalValue.CommentAppear == 1)
            {
                comment.SetActive(true);
            }
            else {
                comment.SetActive(false);
            }
            if (GlobalValue.VideoAppear == 1)
            {
                video.SetActive(true);
                HopInVideoIsReward.SetActive(true);
            }
            else
            {
                video.SetActive(false);
                HopInVideoIsReward.SetActive(false);
            }
            // Read in Start rather than Awake, because QGameManager sets instance in its own
            // Awake, which may run after this one.
            gameManager = QGameManager.instance;

            bestScoreTimesHit = 0;
			gamesCount = 0;
            imgBestScore.SetActive(false);
            tapToJump.SetActive(true);

            lastBestScore = PlayerPrefs.GetInt(gameManager.strBestScore);
            txtBestScoreGame.text = "最高分:" + lastBestScore;

			ShowScore();
			PanelsActivity(true, false, false);
			
		}

        public void OnCommentBtnClick()
        {
            service.CallComment(1);
           
        }
        public void OnVideoBtnClick()
        {

            service.CallVideo(1);
         
        }

        public void OnVideoIsRewardBtnClick()
        {

            service.CallVideo(9);

        }
        /// <summary>
        /// Runs after a rewarded video. It spends any acorns on new characters, then refreshes the
        /// slot images.
        /// </summary>
        public void CallBackOnVideoIsRewardBtnClick()
        {
            Check4NewCharacter();
            ShowUnlockCharacter();
        }

        /// <summary>
        /// Starts a new round in place. It resets the score and the best-score display, raises
        /// OnRestart so subscribers reset, and clears IsGameOver last, so the handlers run while
        /// the game still counts as over.
        /// </summary>
        public void BtnPlay()
        {
            PanelsActivity(true, false, false);

            tapToJump.SetActive(true);
            animBestScoreEnd.SetBool(strBestScoreAnim, false);
            animBestScoreEnd.enabled = true;

            gameManager.Score = 0;
            txtScore.text = string.Empty + gameManager.Score;
            imgBestScore.SetActive(false);

			bestScoreGame.SetActive(true);
			txtBestScoreGame.text = "最高分: " + PlayerPrefs.GetInt(gameManager.strBestScore);

            bestScoreTimesHit = 0;
			ShowScore();
            if (OnRestart != null){
                OnRestart();
            }

			gameManager.IsGameOver = false;
        }
        /// <summary>
        /// Reloads the whole scene, so every component runs Awake and Start again and QEventManager
        /// subscribes afresh.
        /// </summary>
        public void OnReStartPlay() {

            SceneManager.LoadScene("HopIn");
        }

        public void BtnSound()
        {
			// The icon is picked from the saved state before SoundCtrl runs, so sound that is on
			// now gets the off icon.
			if (PlayerPrefsX.GetBool(gameManager.strIsSoundOn)){
                imgSound.sprite = iconSoundOff;
            } else {
                imgSound.sprite = iconSoundOn;
            }
            QAudioManager.instance.SoundCtrl();
        }

        public void BtnFavorite()
        {
            Application.OpenURL("https://twitter.com/SampleStudio");
        }

		public void BtnVideoAd()
		{
        }

		/// <summary>
		/// Example: 130 acorns at price 100 show 130/100. The text is built before
		/// Check4NewCharacter may spend the acorns.
		/// </summary>
		public void AfterVideoAd() {
			txtAcornQtyEnd.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;

			Check4NewCharacter();

			if (!btnNewCharacter.activeInHierarchy)
			{
				print("After AccornsToAdd-> " + AccornsToAdd);
				txtAddedAcorns.text = "+" + AccornsToAdd;
			}
      
		}

        public void BtnCharacterChoose()
        {
            PanelsActivity(false, false, true);
            ShowUnlockCharacter();
        }

        public void ShowUnlockCharacter()
        {
            for (int i = 0; i < chidPanelChar.Count; i++)
            {

                // A slot counts as unlocked when PlayerPrefsX holds true under strIsEarned
                // followed by the sprite name. An unlocked slot gets its first child hidden and
                // the sprite shown in white, and locked slots are left untouched.
                if (PlayerPrefsX.GetBool(gameManager.strIsEarned + characterSprites[i].name))
                {

                    chidPanelChar[i].transform.GetChild(0).gameObject.SetActive(false);
                    Image btn = chidPanelChar[i].GetComponent<Image>();
                      btn.color = Color.white;
                    btn.sprite = characterSprites[i];
                }
            }

        }

        public void BtnInCharacterPanel(GameObject obj)
        {
            string spriteName = obj.GetComponent<Image>().sprite.name;

            // A slot whose sprite name contains that substring selects nothing and keeps the panel
            // open.
            if (!spriteName.Contains("Btn"))
            {
				characterCtrl.SetCharacter(spriteName);
                PanelsActivity(false, true, false);
            }

			// Any slot other than the one named Char1 detaches the eye handlers, locked slots
			// included.
			if (obj.name != "Char1") {

				gameObject.GetComponent<QEventManager>().RemoveEvent();
			}

        }

        public void BtnNewCharacterSelect()
        {
			characterCtrl.SetCharacter(imgNewCharacter.sprite.name);

			// BtnPlay runs after 0.1 seconds of scaled time. If Time.timeScale were 0 the wait
			// would never finish.
			StartCoroutine(WaitAndBtnPlay(0.1f));
        }

        IEnumerator WaitAndBtnPlay(float waitTime) {
            yield return new WaitForSeconds(waitTime);

            BtnPlay();
        }

        public void BtnClose()
        {
            print("Cross");
            PanelsActivity(false, true, false);
        }

        /// <summary>
        /// Handler for OnScoreUp. Each call that lifts the score above the saved best starts its
        /// own delayed coroutine, so several can be pending at once. An obj whose name contains
        /// that substring adds one saved acorn.
        /// </summary>
        public void ShowScore(int addedScore, GameObject obj)
        {
            gameManager.Score += addedScore;
            txtScore.text = string.Empty + gameManager.Score;

            if (gameManager.Score > PlayerPrefs.GetInt(gameManager.strBestScore))
            {
                StartCoroutine(WaitAndShowNewRecord(0.4f));
            }

            if (obj.name.Contains("Acorn")){
                PlayerPrefs.SetInt(gameManager.strAcorn, (PlayerPrefs.GetInt(gameManager.strAcorn) + 1));
                txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
            }
        }

        /// <summary>
        /// After the delay the score at that moment, not the one that started the wait, is saved as
        /// the best. The record sound plays only on the first hit of a round, because BtnPlay
        /// resets bestScoreTimesHit.
        /// </summary>
        IEnumerator WaitAndShowNewRecord(float waitTime) {
            yield return new WaitForSeconds(waitTime);

            bestScoreTimesHit += 1;

            PlayerPrefs.SetInt(gameManager.strBestScore, gameManager.Score);
            imgBestScore.SetActive(true);

            if (bestScoreTimesHit == 1){
                QAudioManager.instance.NewRecord();
            }

            bestScoreGame.SetActive(false);
        }

		/// <summary>
		/// Refreshes the labels without changing the score or the acorns. Start and BtnPlay use
		/// this overload.
		/// </summary>
		public void ShowScore()
		{
			txtScore.text = string.Empty + gameManager.Score;
			txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
		}

		public void UpdatextAcornQty(){
			txtAcornQty.text = string.Empty + PlayerPrefs.GetInt(gameManager.strAcorn);
			txtAcornQtyEnd.text = PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;
		}

        public void ShowGameOverMenu()
        {
            // Ads are requested only when the service's flag says the game is not running in the
            // editor.
            if (!Service_pelvetec.UnityEditor)
            {
                service.CallShowAds();
            }
            gamesCount++;
			PanelsActivity(false, true, false);
			txtBestScoreEnd.text = "最高分: " + PlayerPrefs.GetInt(gameManager.strBestScore);
			txtAcornQtyEnd.text = PlayerPrefs.GetInt(gameManager.strAcorn) + "/" + priceForOneCharacter;

            int i = Random.Range(1, 4);

            // A best raised during this round sets the new-best animation and updates
            // lastBestScore. Otherwise the animator is disabled and the text made opaque until
            // BtnPlay re-enables the animator.
            if (lastBestScore < PlayerPrefs.GetInt(gameManager.strBestScore)){
                animBestScoreEnd.SetBool(strBestScoreAnim, true);
                lastBestScore = PlayerPrefs.GetInt(gameManager.strBestScore);
            } else if (lastBestScore >= PlayerPrefs.GetInt(gameManager.strBestScore)) {
                animBestScoreEnd.enabled = false;
                txtBestScoreEnd.color = colorBestScoreEnd;
            }
            // The end text above was built first, so it shows the acorn total before any unlock
            // spends it.
            Check4NewCharacter();
        }

		/// <summary>
		/// Starts at index 1, so the first sprite is never unlocked here. Each locked character
		/// unlocks while the saved total is at least priceForOneCharacter, taking that price per
		/// unlock. For example, 250 acorns at price 100 unlock two characters and leave 50.
		/// </summary>
		private void Check4NewCharacter(){
            int count = 0;
			for (int i = 1; i < characterSprites.Count; i++)
			{
                if (PlayerPrefs.GetInt(gameManager.strAcorn) >= priceForOneCharacter && !(PlayerPrefsX.GetBool(gameManager.strIsEarned + characterSprites[i].name))){
                    count += 1;
                    PlayerPrefsX.SetBool(gameManager.strIsEarned + characterSprites[i].name, true);
                    PlayerPrefs.SetInt(gameManager.strAcorn, PlayerPrefs.GetInt(gameManager.strAcorn) - priceForOneCharacter);
				}
			}
		}

		/// <summary>
		/// Every caller passes exactly one true, so only one panel is visible at a time.
		/// </summary>
		private void PanelsActivity(bool isPanelGamePlayOn, bool isPanelEndOn, bool isPanelCharactersOn){
			panelGamePlay.SetActive(isPanelGamePlayOn);
			panelEnd.SetActive(isPanelEndOn);
			panelCharacters.SetActive(isPanelCharactersOn);
		}
    }
}
