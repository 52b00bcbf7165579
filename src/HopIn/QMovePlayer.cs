/*
 * Drives the hopping player and turns its physics contacts into game events. Update passes presses
 * to Movement, which sets a fixed velocity and raises OnHop. The trigger and collision callbacks
 * raise OnScoreUp, OnLoopItemps, OnEyeInCircle and OnGameOver, and QEventManager subscribes other
 * components to them. A circle scores when the player passes its trigger above and its trigger
 * under in either order, with BallFlyTo tracking which came first. Start and SetUpInitProperties
 * put the player back at rest, kinematic, at the camera's x minus Delta.
 */
using UnityEngine;

namespace HopIn
{
	public class QMovePlayer : MonoBehaviour
	{
		public delegate void GamePlayAction();
		public static event GamePlayAction OnLoopItemps;
        public static event GamePlayAction OnHop;
        public static event GamePlayAction OnEyeInCircle;

		public delegate void GlobalGameAction();
        public static event GlobalGameAction OnGameOver;

        public delegate void MenuAction(int score, GameObject obj);
        public static event MenuAction OnScoreUp;

		/// <summary>
		/// Both values replace the body's velocity on each hop rather than adding to it, so every
		/// hop starts the same arc whatever the current motion.
		/// </summary>
		public float velocityX;
		public float velocityY;
		private Vector3 initPlayerPos;

        private enum Direction {
            None,
			Down,
			Up
        }

        private Direction BallFlyTo;

        private Rigidbody2D rigidPlayer;
        private SpriteRenderer spriteRenPlayer;
		private SpriteRenderer spriteRenHurtsEff;

        private CircleCollider2D circleCollPlayer;

        private QGameManager gameManager;

		private Quaternion targetRotation;
		private Animator animHurtsEff;
		private bool canPlay;
		private float gravityInit;
		private int tapCount;

        #region Callbacks

        private void Awake()
        {
			// The starting y and z are saved once here. Resets reuse them, while x is recomputed
			// from the camera.
			initPlayerPos = transform.position;

			rigidPlayer = GetComponent<Rigidbody2D>();
			spriteRenPlayer = GetComponent<SpriteRenderer>();

			circleCollPlayer = GetComponent<CircleCollider2D>();

			// Saved because GameOver sets gravityScale to 0 and both resets restore this value.
			gravityInit = rigidPlayer.gravityScale;
        }

        private void Start()
        {
			gameManager = QGameManager.instance;

			spriteRenHurtsEff = gameManager.hurtsEffect.GetComponent<SpriteRenderer>();
			animHurtsEff = gameManager.hurtsEffect.GetComponent<Animator>();


			rigidPlayer = GetComponent<Rigidbody2D>();
			spriteRenPlayer = GetComponent<SpriteRenderer>();

			circleCollPlayer = GetComponent<CircleCollider2D>();

			spriteRenHurtsEff.enabled = false;
			animHurtsEff.SetBool("IsHurt", false);

			circleCollPlayer.enabled = true;
			spriteRenPlayer.enabled = true;

			// The body stays kinematic until the first tap, so the player hangs still before play
			// begins.
			rigidPlayer.isKinematic = true;
			rigidPlayer.gravityScale = gravityInit;

			BallFlyTo = Direction.None;
			canPlay = true;

			tapCount = 0;
			// Placing the player Delta behind the camera keeps the offset QMoveCamera maintains,
			// even after the camera has moved forward.
			float startX = gameManager.mainCamera.transform.position.x - gameManager.Delta;
			transform.position = new Vector3(startX, initPlayerPos.y, initPlayerPos.z);

			transform.rotation = Quaternion.Euler(Vector3.zero);
            targetRotation = Quaternion.Euler(Vector3.zero);
			SetUpInitProperties();
		}

		/// <summary>
		/// Repeats the reset part of Start but does not look up the hurt-effect components, so it
		/// must run after Start has cached them.
		/// </summary>
		public void SetUpInitProperties(){
			rigidPlayer = GetComponent<Rigidbody2D>();
			spriteRenPlayer = GetComponent<SpriteRenderer>();

			circleCollPlayer = GetComponent<CircleCollider2D>();

			spriteRenHurtsEff.enabled = false;
			animHurtsEff.SetBool("IsHurt", false);

			circleCollPlayer.enabled = true;
			spriteRenPlayer.enabled = true;

			rigidPlayer.isKinematic = true;
			rigidPlayer.gravityScale = gravityInit;

			BallFlyTo = Direction.None;
			canPlay = true;

			tapCount = 0;
			float startX = gameManager.mainCamera.transform.position.x - gameManager.Delta;
			transform.position = new Vector3(startX, initPlayerPos.y, initPlayerPos.z	);

			transform.rotation = Quaternion.Euler(Vector3.zero);
			targetRotation = Quaternion.Euler(Vector3.zero);
		}

		private void Update()
		{
			// GameOver clears canPlay and CircleCross sets it again. Only a new key press or a
			// touch that has just begun starts a hop, not a held key or finger.
			if (canPlay && !gameManager.IsGameOver){
				if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.D)){
					Movement();
				} else if (Input.touchCount > 0){

					if (Input.GetTouch(0).phase == TouchPhase.Began){
						Movement();
					}
				}
			}
		}

        #endregion

        #region Calls
        #region Callbacks

        private void LateUpdate()
        {
			//Hurts effect
			if (!QGameManager.instance.IsGameOver){
				gameManager.hurtsEffect.transform.position = transform.position;
			}

			//Rotation player
            if (!Mathf.Approximately(targetRotation.z, 0f)){
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5f);
            }
        }

        private void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.collider.name == "СirclePartDown"){
                QAudioManager.instance.PlayBounce();
			} else if (coll.collider.name.Contains("Line")){
				GameOver();
			}
        }

        /// <summary>
        /// Behaviour is chosen by the other object's name, so renaming a trigger object changes
        /// what happens. The branches are checked in order and only the first match runs.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.name == "CameraEdge"){
                GameOver();
			} else if (other.name.Contains("LoopColliderItems")){
				if (OnLoopItemps != null)
				{
					OnLoopItemps();
				}
			} else if (other.name.Contains("Acorn")){
				other.gameObject.SetActive(false);
				QAudioManager.instance.PlayAcornPickup();
				if (OnScoreUp != null)
				{
					OnScoreUp(1,other.gameObject);
				}

            } else if (other.name == "AboveCircle"){

				// The first trigger of a crossing records the direction and the opposite trigger
				// scores it. Hitting AboveCircle first sets Down, and then UnderCircle scores 2.
				// Going up from below scores 3.
				if (BallFlyTo == Direction.None){
					BallFlyTo = Direction.Down;
				} else if (BallFlyTo == Direction.Up){
					CircleCross(3, other.gameObject);
				}

            } else if (other.name == "UnderCircle"){
				
				if (BallFlyTo == Direction.None)
				{
					BallFlyTo = Direction.Up;
				}
				else if (BallFlyTo == Direction.Down)
				{
					CircleCross(2, other.gameObject);
				}
			}
        }
        #endregion
        #region monobehaviour

        private void Movement(){

			// Only the first tap of a round releases the body from kinematic and hides the tap
			// prompt. Start and SetUpInitProperties reset tapCount.
			if (tapCount == 0){
				rigidPlayer.isKinematic = false;
				QMenuManager.instance.tapToJump.SetActive(false);
			}

            rigidPlayer.velocity = new Vector2(velocityX, velocityY);
            // The target tilt is 34 degrees below the current z angle, and LateUpdate eases toward
            // it.
            float plAngle = transform.eulerAngles.z - 34;
			targetRotation = Quaternion.Euler(0, 0, plAngle);

			if (OnHop != null)
			{
				OnHop();
			}

            QAudioManager.instance.PlayHop();
			tapCount += 1;
		
		}

        /// <summary>
        /// Play is frozen and the ball hidden behind the hurt effect. The sound and OnGameOver
        /// come last; QMoveCamera stays enabled, so its ShakeCamera runs and it follows again
        /// after a restart.
        /// </summary>
        private void GameOver()
        {

            gameManager.IsGameOver = true;
			canPlay = false;
            circleCollPlayer.enabled = false;
			rigidPlayer.gravityScale = 0;
			rigidPlayer.isKinematic = true;

			spriteRenPlayer.enabled = false;
			spriteRenHurtsEff.enabled = true;
			animHurtsEff.SetBool("IsHurt", true);

            QAudioManager.instance.PlayGameOver();

			if (OnGameOver != null)
			{
				OnGameOver();
			}

      
        }

		private void CircleCross(int scoresToAdd, GameObject circleObj){
			if (OnScoreUp != null){
				OnScoreUp(scoresToAdd, circleObj);
			}
            if (OnEyeInCircle != null){
                OnEyeInCircle();
            }
            QAudioManager.instance.PlayInCircle();
            // The trigger's parent must carry QCircle, or this throws after the score event has
            // already been raised.
            QCircle circle = circleObj.transform.parent.gameObject.GetComponent<QCircle>();
            circle.Hide();
            circle.CirleColorChange();
            // Clearing the direction lets the next circle's first trigger start a new crossing.
            BallFlyTo = Direction.None;
            canPlay = true;
		}

        #endregion
        #endregion
    }
}
