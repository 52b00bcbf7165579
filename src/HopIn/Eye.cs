/*
 * Animates an eye overlay that follows the player and turns a step on each hop. Update pins
 * eyeContainer to the Player's x and y and eases its rotation toward targetRotation.
 * BlinkThenRotate hides the container; 0.08 s later the container is shown again unless the game
 * is over, and the target becomes stepAngle degrees below the current angle. SetUpInitProperties
 * runs on every enable and restores the saved offsets and a zero target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HopIn
{
    public class Eye : MonoBehaviour
    {
        public Transform eyeContainer;
        public Transform eye;
        public Transform eyeIn;
        public float stepAngle;


        private GameObject player;
        public float smooth = 0.08f;
        private float targetZ;
        private Vector3 initEyePos;
        private Vector3 initEyeInPos;
        private Quaternion targetRotation;
        /// <summary>
        /// Awake runs before the first OnEnable, so these offsets are captured as the rest pose
        /// before any reset.
        /// </summary>
        private void Awake()
        {
            initEyePos = eye.transform.localPosition;
            initEyeInPos = eyeIn.transform.localPosition;
        }
        private void OnEnable()
        {
            SetUpInitProperties();
        }
        void Update()
        {
            eyeContainer.position = new Vector3(QGameManager.instance.Player.transform.position.x, QGameManager.instance.Player.transform.position.y, eyeContainer.position.z);

            // The factor is deltaTime*smooth: with smooth 0.08 at 60 fps, about 0.13% of the
            // remaining gap closes each frame, so the turn approaches the target without reaching
            // it exactly.
            eyeContainer.rotation = Quaternion.Lerp(eyeContainer.rotation, targetRotation, Time.deltaTime * smooth);
        }

        public void SetUpInitProperties()
        {

            eyeContainer.gameObject.SetActive(true);
            eye.localPosition = initEyePos;
            eyeIn.localPosition = initEyeInPos;

            targetRotation = Quaternion.Euler(0, 0, 0);
        }

        public void BlinkThenRotate()
        {
            if (eye.localPosition != initEyePos)
            {
                eye.localPosition = initEyePos;
            }
            if (eyeIn.localPosition != initEyeInPos)
            {
                eyeIn.localPosition = initEyeInPos;
            }

            eyeContainer.gameObject.SetActive(false);
            StartCoroutine(WaitAndRotate());
        }

        IEnumerator WaitAndRotate()
        {
            yield return new WaitForSeconds(0.08f);
            if (!QGameManager.instance.IsGameOver)
            {
                eyeContainer.gameObject.SetActive(true);
            }
            // Starts from the current, possibly mid-turn, angle: at 30° with stepAngle 90, the
            // target is -60°, which is 300°.
            targetZ = eyeContainer.transform.eulerAngles.z - stepAngle;
            targetRotation = Quaternion.Euler(0, 0, targetZ);
        }

        public void EyeInCenter()
        {
            print("Eye in center");
            eye.transform.localPosition = new Vector3(0, 0, initEyePos.z);
            eyeIn.transform.localPosition = new Vector3(0, 0, initEyeInPos.z);
        }

        public void DeActive()
        {
            eyeContainer.gameObject.SetActive(false);
        }

    }
}
