/*
 * Moves a pair of child lines apart vertically and can snap them back: Awake records the starting
 * local heights of the children named with Up and Down, Update slides them away from each other
 * while CanMoveAway is true, and SetInitial restores those heights and stops the motion.
 */
using UnityEngine;

namespace HopIn {
    public class LineVertical : MonoBehaviour {
        private Transform lineVerticalUp;
        private Transform lineVerticalDown;
        private float lineDownPosY;
        private float lineUpPosY;
        public float velocity = 9f;

        void Awake() {
            foreach (Transform child in this.transform) {
                // A child whose name contains both Up and Down is taken as the upper line, because
                // Up is tested first.
                if (child.name.Contains("Up")) {
                    lineVerticalUp = child.transform;
                }
                else if (child.name.Contains("Down")) {
                    lineVerticalDown = child.transform;
                }
            }

            lineDownPosY = lineVerticalDown.localPosition.y;
            lineUpPosY = lineVerticalUp.localPosition.y;
        }
        // Update is called once per frame
        void Update() {
            if (CanMoveAway) {
                // Translate moves in local space, at velocity units per second scaled by frame
                // time.
                lineVerticalDown.Translate(Vector3.down * Time.deltaTime * velocity);
                lineVerticalUp.Translate(Vector3.up * Time.deltaTime * velocity);
            }
        }

        public void SetInitial(float xPos) {
            CanMoveAway = false;
            lineVerticalDown.localPosition = new Vector3(0, lineDownPosY, lineVerticalDown.localPosition.z);
            lineVerticalUp.localPosition = new Vector3(0, lineUpPosY, lineVerticalUp.localPosition.z);
        }

        public bool CanMoveAway {
            get; set;
        }
    }
}
