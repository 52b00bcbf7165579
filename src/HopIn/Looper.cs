/*
 * Builds and recycles the level items around the player. Awake measures the line width, clones
 * each sample into a small pool, lays the pools out ahead of the player and pairs circles with
 * vertical lines by index. A self-restarting coroutine moves the leftmost horizontal line past the
 * rightmost one once it is more than two line widths from the player. NewLoopObjPos, called from
 * outside, moves the leftmost vertical line, circle and acorn one item spacing past the rightmost.
 * DefineLastFirst finds the two ends of a list and is also used by Parallax.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HopIn {
    public class Looper : MonoBehaviour {

        public Transform lineSample;
        public Transform lineVerticalSample;
        public Transform circleSample;
        public Transform acornSample;
        public Transform loopColliderItems;
        public Transform gameItemsContainer;

        private QGameManager gameManager;
        private float lineWidth;
        private List<Transform> listLines = new List<Transform>();
        private List<Transform> listLinesVertical = new List<Transform>();
        private List<Transform> listCircles = new List<Transform>();
        private List<Transform> listAcorns = new List<Transform>();
        private float yMinCircle;
        private float yMaxCircle;
        private float yMinAcorn;
        private float yMaxAcorn;
        private float gameItemsDistance;


        public List<Transform> ListLines {
            get { return listLines; }
        }

        public List<Transform> ListLinesVertical {
            get { return listLinesVertical; }
        }

        public List<Transform> ListCircles {
            get { return listCircles; }
        }

        // Use this for initialization

        private void Awake() {
            // QGameManager.instance must be non-null here, since the line width is written back to
            // it below.
            gameManager = QGameManager.instance;
            // Circles get a random height in [-0.9, 2] and acorns in [-1.01, 1.01]; the float
            // overload of Random.Range includes both ends.
            yMinCircle = -0.9f;
            yMaxCircle = 2f;
            yMinAcorn = -1.01f;
            yMaxAcorn = 1.01f;

            // Line width is the collider height of the sample's first child times that child's
            // vertical scale, e.g. size 1 at scale 4 gives 4, and items are then spaced 1.2 widths
            // apart, 4.8.
            lineWidth = lineSample.transform.GetChild(0).GetComponent<BoxCollider2D>().size.y * lineSample.transform.GetChild(0).transform.localScale.y;
            gameItemsDistance = lineWidth * 1.2f;
            gameManager.LineWidth = lineWidth;

            listLines.Add(lineSample);
            listLinesVertical.Add(lineVerticalSample);
            listCircles.Add(circleSample);
            listAcorns.Add(acornSample);

            // Each pool starts with its sample and gains clones, giving 6 horizontal lines and 3
            // each of vertical lines, circles and acorns.
            listLines = SpawnObjects(listLines, 5);
            listLinesVertical = SpawnObjects(listLinesVertical, 2);
            listCircles = SpawnObjects(listCircles, 2);
            listAcorns =  SpawnObjects(listAcorns, 2);

            GameObjInitPos();

            // GameObjInitPos sorted both lists by x, so circle i is linked to the vertical line in
            // the same slot; the acorn and vertical line lists are indexed by the circle index, so
            // they must be at least as long.
            for (int i = 0; i < listCircles.Count; i++) {
                listCircles[i].transform.position = new Vector3(listCircles[i].transform.position.x, Random.Range(yMinCircle, yMaxCircle), listCircles[i].transform.position.z);
                listCircles[i].GetComponent<QCircle>().LinkedLineVertical = listLinesVertical[i].gameObject;
                listAcorns[i].transform.position = new Vector3(listAcorns[i].transform.position.x, Random.Range(yMinAcorn, yMaxAcorn), listAcorns[i].transform.position.z);
                AcornChoose(listAcorns[i].gameObject);
            }
           
        }


        void Start(){
            // The first recycling pass runs immediately, then every 2 seconds.
            StartCoroutine(LinesMove(2f));
        }

        IEnumerator LinesMove(float waitTime) {
            if (!gameManager.IsGameOver) {
                // Because of Abs, the leftmost line is recycled when it is more than two widths
                // from the player on either side.
                float distance = Mathf.Abs(DefineLastFirst(listLines)[0].position.x - gameManager.Player.transform.position.x);

                if (distance > lineWidth * 2f) {

                    Transform transfFirst = DefineLastFirst(listLines)[0];
                    Transform transfLast = DefineLastFirst(listLines)[1];

                    transfFirst.position = new Vector3(transfLast.position.x + lineWidth, transfFirst.position.y, transfFirst.position.z);
                }
            }

            yield return new WaitForSeconds(waitTime);

            // Each pass starts a fresh coroutine after the wait. Passes keep being scheduled after
            // game over and only skip the move.
            StartCoroutine(LinesMove(waitTime));
        }

        public void GameObjInitPos() {
            //Posição dos collider de loop
            loopColliderItems.position = new Vector3(gameManager.Player.transform.position.x + lineWidth * 2, 0f, 0f);

            // Circles end up 2.5 units and acorns 4 units left of the vertical line in the same
            // slot.
            MySort(listLinesVertical, 0f);
            MySort(listCircles, -2.5f);
            MySort(listAcorns, -4f);

            //Reset Circle
            for (int i = 0; i < listLinesVertical.Count; i++) {
                // The loop runs over the vertical lines, so the circle and acorn lists must be at
                // least as long; each circle is reset through QCircle and each acorn's visibility
                // is rerolled.
                listLinesVertical[i].GetComponent<LineVertical>().SetInitial(listLinesVertical[i].position.x);
                listCircles[i].GetComponent<QCircle>().SetInitial();
                AcornChoose(listAcorns[i].gameObject);
            }
        }

        /// <summary>
        /// Sorting by x first keeps the left-to-right order. Item j then goes to player x plus half
        /// a width plus (j + 1) spacings plus the offset: with the player at 0, width 4 and spacing
        /// 4.8, item 0 lands at 6.8 and item 1 at 11.6. Each item is reactivated.
        /// </summary>
        private void MySort(List<Transform> list, float xOffSet){
            list.Sort(delegate (Transform obj1, Transform obj2) {
                return obj1.position.x.CompareTo(obj2.position.x);
            });

            for (int j = 0; j < list.Count; j++) {
                float posX = gameManager.Player.transform.position.x + lineWidth / 2 + gameItemsDistance * (j + 1) + xOffSet;
                list[j].transform.position = new Vector3(posX, list[j].position.y, list[j].position.z);
                list[j].gameObject.SetActive(true);
            }
        }

     

        /// <summary>
        /// Clones the first element count times, each one line width right of the previous, under
        /// the same parent and named with a 1-based suffix. The list must be non-empty; it is
        /// extended in place and returned.
        /// </summary>
        List<Transform> SpawnObjects(List<Transform> list, int count){
            float posX = list[0].position.x;

            for(int i = 0; i < count; i++){
                //Nova posição da linha
                Vector3 newPosition = new Vector3(posX + lineWidth, list[0].position.y, list[0].position.z);
                //Criar Linha
                Transform newItem = Instantiate(list[0], newPosition, Quaternion.identity);
                //Ajustar propriedade
                newItem.parent = list[0].parent.gameObject.transform;
                newItem.name = list[0].name + (i + 1);

                list.Add(newItem);

                posX = newItem.position.x;
            }

            return list;
        }

        public void NewLoopObjPos(){
            // The loop colliders advance one item spacing per call, matching the single slot each
            // pool gains on the right.
            loopColliderItems.position = new Vector3(loopColliderItems.position.x + gameItemsDistance, 0f, 0f);

            //Vertical lines
            Transform[] lastFirstVLine = DefineLastFirst(listLinesVertical);
            // Index 0 holds the leftmost item and index 1 the rightmost, so the leftmost vertical
            // line moves one spacing past the rightmost and takes the rightmost's height.
            Transform transVLineLast = lastFirstVLine[0];
            Transform transVLineFirst = lastFirstVLine[1];

            //Move para a nova posição
            transVLineLast.position = new Vector3(transVLineFirst.position.x + gameItemsDistance, transVLineFirst.position.y, transVLineLast.position.z);
            //Move linha vertical para posição inicial
            transVLineLast.GetComponent<LineVertical>().SetInitial(transVLineLast.position.x);

            //Círculos
            Transform[] lastFirstCircle = DefineLastFirst(listCircles);
            // The leftmost circle jumps past the rightmost with a new random height and is
            // reactivated, so a circle that was hidden shows again.
            Transform transCircleLast = lastFirstCircle[0];
            Transform transCircleFirst = lastFirstCircle[1];

            //Move para a nova posição
            transCircleLast.position = new Vector3(transCircleFirst.position.x + gameItemsDistance, Random.Range(yMinCircle, yMaxCircle), transCircleLast.position.z);
            //Reload circle
            transCircleLast.gameObject.SetActive(true);

            Transform[] lastFirstAcorn = DefineLastFirst(listAcorns);
            Transform lastAcorn = lastFirstAcorn[0];
            Transform firstAcorn = lastFirstAcorn[1];

            // Acorns follow the same pattern, with their visibility rerolled.
            lastAcorn.position = new Vector3(firstAcorn.position.x + gameItemsDistance, Random.Range(yMinAcorn, yMaxAcorn), lastAcorn.position.z);
            AcornChoose(lastAcorn.gameObject);

        }

        /// <summary>
        /// Returns the leftmost item in slot 0 and the rightmost in slot 1 from a single scan, and
        /// ties keep the earlier item. A slot stays null for an empty list, or when no x lies
        /// inside the ±100000 starting bound on its side.
        /// </summary>
        public Transform[] DefineLastFirst(List<Transform> list){
            Transform[] arrayReturn = new Transform[2];

            Transform transformFirst = null;
            Transform transformLast = null;

            float xMin = 100000f;
            float xMax = -100000f;

            for (int i = 0; i < list.Count; i++) {
                if (list[i].position.x > xMax) {
                    transformLast = list[i];
                    xMax = transformLast.position.x;
                }

                if (list[i].position.x < xMin) {
                    transformFirst = list[i];
                    xMin = transformFirst.position.x;
                }
            }

            arrayReturn[0] = transformFirst;
            arrayReturn[1] = transformLast;

            return arrayReturn;
        }


        private void AcornChoose(GameObject accorn){
            // The integer overload of Random.Range excludes the upper bound, so it yields 1 to 5
            // and an acorn shows one time in five.
            if(Random.Range(1, 6) == 3){
                accorn.SetActive(true);
            }else{
                accorn.SetActive(false);
            }
        }

        public void GameOver(){
            // Acorns are matched to circles by index and hidden alongside each circle's own
            // game-over handling.
            for (int i = 0; i < listCircles.Count; i++) {
                QCircle circle = listCircles[i].GetComponent<QCircle>();
                circle.GameOver();
                listAcorns[i].gameObject.SetActive(false);
            }
        }
    } 
}
