/*
 * Holds the shared game state that other scripts reach through the static instance: scene
 * references, the score, the game-over flag and the PlayerPrefs key strings. Awake sets the
 * singleton and loads saved values. Start fixes the frame rate and records Delta, the horizontal
 * camera-to-player offset that QMoveCamera and QMovePlayer keep constant.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HopIn{
    public class QGameManager : MonoBehaviour
    {
		public static QGameManager instance = null;

		public GameObject mainCamera;
		public GameObject hurtsEffect;
        public Color32 generalColor;

        public readonly string strIsToTransparent = "IsToTransparent";
		public readonly string strIsScaleDown = "IsScaleDown";
		public readonly string strBestScore = "BestScore";
		public readonly string strIsSoundOn = "IsSoundOn";
        public readonly string strSessionCount = "SessionCount";
		public readonly string strAcorn = "acorns";
		public readonly string strSelectedCharacter = "SelectedCharacter";
        public readonly string strIsEarned = "IsEarned";

		public List<string> CharactersEarned { get; set; }
		public GameObject ClassKeeper { get; private set; }
        public CharactersCtrl CharacterCtrlSc { get; private set; }
		public GameObject Player { get; set; }
		public int Score { get; set; }
        public int AcornQty { get; set; }
		public float Delta { get; set; }
        public float LineWidth { get; set; }
        public Color32 HurtRaysColor { get; set; }
		public bool IsGameOver { get; set; }

		private void Awake()
        {
            // After a scene reload the old object is destroyed and Unity's overloaded null check
            // treats it as null, so the new object takes over.
            if (instance == null){
                instance = this;
            }

			Score = 0;

			ClassKeeper = gameObject;
			CharacterCtrlSc = GetComponent<CharactersCtrl>();
			CharactersEarned = new List<string>();

            // QMenuManager reads and writes the acorn total in PlayerPrefs directly rather than
            // through this property.
            AcornQty = PlayerPrefs.GetInt(strAcorn);

            // A stored count of 0, which is also the default for a missing key, marks a first
            // launch. The count becomes 1 and sound is switched on once, so later launches keep
            // the player's sound choice.
            if (PlayerPrefs.GetInt(strSessionCount) == 0){

                PlayerPrefs.SetInt(strSessionCount, (PlayerPrefs.GetInt(strSessionCount) + 1));
                PlayerPrefsX.SetBool(strIsSoundOn, true);
            }

        }


        // Use this for initialization
        private void Start()
        {
            Application.targetFrameRate = 60;
			IsGameOver = false;
            // Example: a camera at x=2 and a player at x=-1 give Delta=3.
            Delta = mainCamera.transform.position.x - Player.transform.position.x;
		}
    }     
}
