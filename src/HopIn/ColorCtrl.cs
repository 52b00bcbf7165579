/*
 * Gives the level's sprites one shared colour and gives single circles a different colour after a
 * delay. Start gathers the SpriteRenderers under the Looper's circles, lines and vertical lines,
 * then paints them all with the first palette entry. PaintAll stores the colour in the game
 * manager's generalColor before painting, so later circle colours can avoid it. Awake must fetch
 * the Looper on the same object before Start reads its lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace HopIn
{
    public class ColorCtrl : MonoBehaviour
    {
        /// <summary>
        /// Start needs at least one entry. The random circle pick needs at least one colour that
        /// differs from generalColor, or its retry loop never ends.
        /// </summary>
        public List<Color32> colors = new List<Color32>();

        private List<SpriteRenderer> circlesColor = new List<SpriteRenderer>();
        private List<SpriteRenderer> linesColor = new List<SpriteRenderer>();
        private List<SpriteRenderer> linesVertColor = new List<SpriteRenderer>();

        private Looper looper;
        private Color32 paintedColor;
        private QGameManager gameManager;

        private void Awake()
        {
            looper = GetComponent<Looper>();
        }
        void Start()
        {
            gameManager = QGameManager.instance;

            circlesColor = DefineSpriteRenList(looper.ListCircles);
            linesColor = DefineSpriteRenList(looper.ListLines);
            linesVertColor = DefineSpriteRenList(looper.ListLinesVertical);
            PaintAll(colors[0]);
        }

        public void PaintAll(Color32 color)
        {
            gameManager.generalColor = color;

            Paint(circlesColor);
            Paint(linesColor);
            Paint(linesVertColor);

        }

        /// <summary>
        /// Collects renderers from each transform and its descendants up to three levels below it;
        /// deeper sprites are never painted. The lists are built once in Start, so objects added
        /// later to the Looper lists stay unpainted.
        /// </summary>
        private List<SpriteRenderer> DefineSpriteRenList(List<Transform> list)
        {
            List<SpriteRenderer> result = new List<SpriteRenderer>();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].GetComponent<SpriteRenderer>())
                {
                    result.Add(list[i].GetComponent<SpriteRenderer>());
                }
                foreach (Transform item in list[i])
                {
                    if (item.GetComponent<SpriteRenderer>())
                    {
                        result.Add(item.GetComponent<SpriteRenderer>());
                    }
                    foreach (Transform item1 in item.transform)
                    {
                        if (item1.GetComponent<SpriteRenderer>())
                        {
                            result.Add(item1.GetComponent<SpriteRenderer>());
                        }

                        foreach (Transform item2 in item1.transform)
                        {
                            if (item2.GetComponent<SpriteRenderer>())
                            {
                                result.Add(item2.GetComponent<SpriteRenderer>());
                            }
                        }
                    }
                }

            }
            return result;
        }
        private void Paint(List<SpriteRenderer> listSpiteR)
        {
            for (int i = 0; i < listSpiteR.Count; i++)
            {
                // Reads generalColor rather than a parameter, so PaintAll must set it first.
                listSpiteR[i].color = gameManager.generalColor;
            }
        }
        public void OneCirclePaint(GameObject circle)
        {
            StartCoroutine(WaitAndCircleColorChange(2f, circle));
        }

        /// <summary>
        /// Colours only the circle's direct children, not the circle's own renderer.
        /// </summary>
        IEnumerator WaitAndCircleColorChange(float waitTime, GameObject circle)
        {
            yield return new WaitForSeconds(waitTime);
            // Random.Range with int bounds excludes the maximum, so a palette of 3 colours gives
            // an index from 0 to 2.
            Color32 rndColor = colors[Random.Range(0, colors.Count)];

            // Rerolls until the pick differs from the shared colour; with colours A, B, C and
            // generalColor A, it retries until B or C comes up.
            while (gameManager.generalColor.Equals(rndColor))
            {
                rndColor = colors[Random.Range(0, colors.Count)];
            }

            foreach (Transform item in circle.transform)
            {
                if (item.GetComponent<SpriteRenderer>())
                {
                    item.GetComponent<SpriteRenderer>().color = rndColor;
                }
            }
        }
    }
}
