/*
 * Keeps the camera Delta ahead of the player along x, moving it only forward. After a game over it
 * shakes the camera vertically until the intensity runs out.
 */
using UnityEngine;

namespace HopIn{
    public class QMoveCamera : MonoBehaviour
    {
        public float shakeDecayValue;
        public float shakeIntensityValue;
		
		private float shakeDecay;
        private float shakeIntensity;
        private float lastX;

        private Vector3 orgPos;

        private QGameManager gameManager;

        private void Start()
        {
            gameManager = QGameManager.instance;

            if (gameManager.Player == null){
                GetComponent<QMoveCamera>().enabled = false;
                return;
            }

			orgPos = transform.position;
            lastX = QGameManager.instance.Player.transform.position.x;
        }

        private void LateUpdate()
        {
            
            // The camera follows only when the player's x reaches the furthest x seen so far, so a
            // player drifting back never pulls it left.
            if (gameManager.Player.transform.position.x >= lastX){

                transform.position = new Vector3(gameManager.Player.transform.position.x + QGameManager.instance.Delta, transform.position.y, transform.position.z);
                lastX = gameManager.Player.transform.position.x;
            }

            //camera shake
			if (shakeIntensity > 0 && QGameManager.instance.IsGameOver){
                 // Only y is taken from the random point, around the y saved by ShakeCamera. The
                 // intensity drops by shakeDecay each frame: 0.5 with a decay of 0.1 gives about
                 // five shaking frames.
                 Vector3 randomPoint = orgPos + Random.insideUnitSphere * shakeIntensity;
				transform.position = new Vector3(transform.position.x, randomPoint.y, transform.position.z);
                shakeIntensity -= shakeDecay;
            }
			// While playing, y is pinned to orgPos.y, which clears any shake offset left when a
			// new round starts.
			if (!QGameManager.instance.IsGameOver){
				transform.position = new Vector3(transform.position.x, orgPos.y, transform.position.z);
			}
		}

		//camera shake
		public void ShakeCamera()
        {
            orgPos = transform.position;
            shakeIntensity = shakeIntensityValue;
            shakeDecay = shakeDecayValue;
        }
    }
}
