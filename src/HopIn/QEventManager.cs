/*
 * Connects the static events raised by QMovePlayer and QMenuManager to handlers on the looper,
 * menu, audio, camera and character controller components. Awake only caches components, and
 * subscriptions start in Start, after every Awake in the scene has run. OnDisable removes the same
 * pairs, so the static events hold no handlers on destroyed objects once the scene reloads. The
 * eye handlers form an optional group that AddEvent attaches and RemoveEvent detaches.
 */
using UnityEngine;

namespace HopIn
{
	public class QEventManager : MonoBehaviour
	{
		private Looper looper;
		private QMenuManager menuManeger;
		private QGameManager gameManager;
		private QMovePlayer moveBall;
		private QMoveCamera moveCamera;
		private CharactersCtrl charCtrl;
		private QAudioManager audioManager;
		private void Awake()
		{
			looper = GetComponent<Looper>();
			menuManeger = GetComponent<QMenuManager>();
            audioManager = GetComponent<QAudioManager>();
            gameManager = GetComponent<QGameManager>();
			// gameManager is a sibling component on this object, and its mainCamera and Player
			// must already be set when this Awake runs, or these lookups throw.
			moveCamera = gameManager.mainCamera.GetComponent<QMoveCamera>();
			moveBall = gameManager.Player.GetComponent<QMovePlayer>();
			charCtrl = GetComponent<CharactersCtrl>();
		}

		// Use this for initialization
		private void Start()
		{
            QMovePlayer.OnLoopItemps += looper.NewLoopObjPos;

			QMovePlayer.OnScoreUp += menuManeger.ShowScore;
            QMovePlayer.OnGameOver += menuManeger.ShowGameOverMenu;
			QMovePlayer.OnGameOver += looper.GameOver;
			QMovePlayer.OnGameOver += moveCamera.ShakeCamera;
			QMovePlayer.OnHop += charCtrl.Hop;

			QMenuManager.OnRestart += charCtrl.MoveBallReload;
			QMenuManager.OnRestart += looper.GameObjInitPos;
			QMenuManager.OnRestart += audioManager.ReloadPlayerAudio;
			AddEvent();
		}

		public void AddEvent() {
			// The eye group is attached only when the saved selected-character string contains
			// that marker. Each call adds the handlers again, so calling AddEvent twice makes each
			// one run twice per event.
			if (PlayerPrefs.GetString(gameManager.strSelectedCharacter).Contains("MovedEye"))
            {
				QMovePlayer.OnGameOver += charCtrl.EyeDeactive;
				QMovePlayer.OnEyeInCircle += charCtrl.EyeInCenter;
                QMenuManager.OnRestart += charCtrl.EyeSetUpInitProperties;
            }
			
		}

		public void RemoveEvent() {

            // Removing a handler that was never added does nothing for C# events, so this works
            // whether or not AddEvent attached the eye group.
            QMovePlayer.OnGameOver -= charCtrl.EyeDeactive;
            QMovePlayer.OnEyeInCircle -= charCtrl.EyeInCenter;
			QMenuManager.OnRestart -= charCtrl.EyeSetUpInitProperties;
			Debug.Log("++++++++++++");

		}

		private void OnDisable()
		{
            QMovePlayer.OnLoopItemps -= looper.NewLoopObjPos;

            
            QMovePlayer.OnScoreUp -= menuManeger.ShowScore;
			QMovePlayer.OnHop -= charCtrl.Hop;
            QMovePlayer.OnGameOver -= menuManeger.ShowGameOverMenu;
            QMovePlayer.OnGameOver -= looper.GameOver;
            QMovePlayer.OnGameOver -= moveCamera.ShakeCamera;

            QMenuManager.OnRestart -= charCtrl.MoveBallReload;
			QMenuManager.OnRestart -= looper.GameObjInitPos;
			QMenuManager.OnRestart -= audioManager.ReloadPlayerAudio;
			RemoveEvent();
		}
	}
}
