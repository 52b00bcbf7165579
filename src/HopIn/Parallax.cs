/*
 * Scrolls clouds and mountains left for a parallax backdrop and wraps them around. Clouds drift
 * every frame, mountains only while the player moves right, and two self-restarting coroutines
 * periodically move items that have fallen behind to the far end. It needs a Looper on the same
 * GameObject to find each list's leftmost and rightmost item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HopIn {
    public class Parallax : MonoBehaviour {
        public List<Transform> clouds;
        public List<Transform> mountains;
        public float speedClouds;
        public float speedMountains;

        private Rigidbody2D rigidPlayer;
        private QGameManager gameManager;
        private Looper looper;
        private float mountainWidth;
        private float cloudBlockWidth;

        private enum ParallaxedObj { Cloud, Mountain };

        void Awake() {
            // Each width comes from the first item's collider width times its x scale and is used
            // for every item in that list.
            mountainWidth = mountains[0].GetComponent<BoxCollider2D>().size.x * mountains[0].transform.localScale.x;
            cloudBlockWidth = clouds[0].GetComponent<BoxCollider2D>().size.x * clouds[0].transform.localScale.x;
        }

        // Use this for initialization
        void Start() {
            gameManager = QGameManager.instance;
            rigidPlayer = gameManager.Player.GetComponent<Rigidbody2D>();
            looper = GetComponent<Looper>();
            // Clouds are checked every 8 seconds and mountains every 13, with the first pass of
            // each running immediately.
            StartCoroutine(Check(8f, ParallaxedObj.Cloud, clouds));
            StartCoroutine(Check(13f, ParallaxedObj.Mountain, mountains));
        }

        // Update is called once per frame
        void Update() {
            for (int i = 0; i < clouds.Count; i++) {
                clouds[i].Translate(Vector3.left * Time.deltaTime * speedClouds);
            }

            if (rigidPlayer.velocity.x > 0) {
                for (int i = 0; i < mountains.Count; i++) {
                    mountains[i].Translate(Vector3.left * Time.deltaTime * speedMountains);
                }
            }
        }

        IEnumerator Check(float waitTime, ParallaxedObj pObj, List<Transform> pList) {
            if (pObj == ParallaxedObj.Cloud) {
                RePlace(clouds, cloudBlockWidth);
            }
            else if (pObj == ParallaxedObj.Mountain && !gameManager.IsGameOver) {
                RePlace(mountains, mountainWidth);
            }

            yield return new WaitForSeconds(waitTime);

            StartCoroutine(Check(waitTime, pObj, pList));
        }

        private void RePlace(List<Transform> list, float xOffset) {
            // The ends are recomputed on each pass, so one call can move up to list.Count items.
            // When the leftmost item is more than one width from the player on either side, it
            // goes one width past the current rightmost item.
            for (int i = 0; i < list.Count; i++) {
                Transform[] lastFirst = looper.DefineLastFirst(list);
                Transform transformFirst = lastFirst[0];
                float distance = Mathf.Abs(gameManager.Player.transform.position.x - transformFirst.position.x);

                if (distance > xOffset) {
                    //Reposiciona no Fim da lista
                    Transform transformLast = lastFirst[1];
                    transformFirst.position = new Vector3(transformLast.position.x + xOffset, transformFirst.position.y, transformFirst.position.z);
                }
            }
        }
    }
}
