using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace HopIn
{
    /// <summary>
    /// A ring made of a lower and an upper half, two invisible trigger boxes above and below it,
    /// and a separate object used for the hide animation.
    /// </summary>
    public class QCircle : MonoBehaviour
    { 
        public GameObject circle4Anim;
        private Transform circleDown, circleUp;
        private Animator animator;
        private SpriteRenderer circleDownSpriteR;
        private BoxCollider2D aboveCircle, underCircle;
        private Vector3 circleInitScale, initDownCircle;
        private QGameManager gameManager;
        private List<BoxCollider2D> circleDownColls = new List<BoxCollider2D>();
        private LineVertical lineVerticalScript;
        private ColorCtrl colorCtrl;
        /// <summary>
        /// Цвет данного круга из SpriteRenderer.
        /// </summary>
        private Color32 colorCircle;
        // Координата Z нижнего прямоугольника.
        private float downCircleZ;

        public GameObject LinkedLineVertical { get; set; }

        void Awake()
        {
            gameManager = QGameManager.instance;
            animator = GetComponent<Animator>();
            colorCtrl = gameManager.ClassKeeper.GetComponent<ColorCtrl>();
            // Saved once so SetInitial can undo the shrink that the game over animation applies.
            circleInitScale = transform.localScale;

            // Цикл по дочерним объектам с целью определить, к какой части круга 
            // относится объект.
            foreach (Transform item in transform)
            {
                // Объект круга содержит дочерний объект с названием 
                // "СirclePartDown", соответственно, объект 
                // "СirclePartDown" является нижней половиной круга.
                if (item.name == "СirclePartDown")
                {                    
                    // The child names are matched exactly, including their first character, so
                    // renaming a child in the prefab leaves its field null and Awake throws on
                    // circleDown.
                    circleDown = item;
                }
                // Объект круга содержит дочерний объект с названием 
                // "СirclePartUp", соответственно, объект 
                // "СirclePartUp" является верхней половиной круга.
                else if (item.name == "СirclePartUp")
                {
                    circleUp = item;
                }
                // Объект круга также содержит дочерний объект с названием 
                // "AboveCircle", соответственно, объект "AboveCircle" 
                // является верхним невидимым прямоугольником.
                if (item.name == "AboveCircle")
                {
                    aboveCircle = item.gameObject.GetComponent<BoxCollider2D>();
                }
                // Объект круга также содержит дочерний объект с названием 
                // "UnderCircle", соответственно, объект "UnderCircle" 
                // является нижним невидимым прямоугольником.
                else if (item.name == "UnderCircle")
                {
                    underCircle = item.gameObject.GetComponent<BoxCollider2D>();
                }
                else if (item.name == "СircleForAnim")
                {
                    circle4Anim = item.gameObject;
                }
            }

            // Заполнить список всех коллайдеров нижней части круга.
            foreach (BoxCollider2D s in circleDown.GetComponents<BoxCollider2D>())
            {
                // Every BoxCollider2D on the lower half is collected, so CtrlColliders turns them
                // all on and off together however many the prefab has.
                circleDownColls.Add(s);
            }

            // Получить SpriteRenderer нижняя часть круга
            circleDownSpriteR = circleDown.GetComponent<SpriteRenderer>();

            downCircleZ = circleDown.localPosition.z;
        }

        void Start()
        {
            // LinkedLineVertical must be assigned before Start runs, otherwise this throws.
            lineVerticalScript = LinkedLineVertical.GetComponent<LineVertical>();            
            // Получить цвет круга.
            colorCircle = circleDown.GetComponent<SpriteRenderer>().color;
            // SetInitial already hides circle4Anim; the next line repeats that.
            SetInitial();
            circle4Anim.SetActive(false);
        }

        /// <summary>
        /// Используется для скрытия круга. Скрывается невидимыми и плавно проявляется.
        /// </summary>
        public void Hide()
        {
            // Colliders go off at once so the bubble cannot hit the ring while it fades out.
            lineVerticalScript.CanMoveAway = true;            
            // Включить анимацию скрытия.
            animator.SetBool(gameManager.strIsToTransparent, true);
            // Изменить состояние коллайдеров этого объекта.
            CtrlColliders(false);
            // Ждем и анимируем проявление.
            StartCoroutine(WaitAndPrepateToShow(2.2f));            
        }

        /// <summary>
        /// Ждем заданное время, анимируем появление круга, восстановлением его первоначального состояния.
        /// </summary>
        /// <returns></returns>
        IEnumerator WaitAndPrepateToShow(float waitTime)
        {
            // The short pause lets the transparency animation start before the halves are swapped
            // for the animation object.
            yield return new WaitForSeconds(0.1f);
            // На время скрыть половины круга.
            circleDown.gameObject.SetActive(false);
            circleUp.gameObject.SetActive(false);
            circle4Anim.SetActive(true);
            // Ждать определенное время.
            yield return new WaitForSeconds(waitTime);
            // Выключить анимацию скрытия.
            animator.SetBool(gameManager.strIsToTransparent, false);
            // Отобразить половины круга.
            circleDown.gameObject.SetActive(true);
            circleUp.gameObject.SetActive(true);
            // Скрыть объект анимации скрытия.
            circle4Anim.SetActive(false);
            // Изменить состояние коллайдеров этого объекта.
            CtrlColliders(true);


            // If the game ended during the wait, the restored ring is deactivated instead of being
            // left visible.
            if (gameManager.IsGameOver)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Изменяет состояние коллайдеров.
        /// </summary>
        /// <param name="value">false что бы выключить</param>
        private void CtrlColliders(bool value)
        {
            // Верхний и нижний коллайдер.
            aboveCircle.enabled = value;
            underCircle.enabled = value;
            // Все коллайдеры нижней части круга.
            foreach (BoxCollider2D coll in circleDownColls)
            {
                coll.enabled = value;
            }
        }

        /// <summary>
        /// У данного объекта был вызван метод GameOver.
        /// </summary>
        public void GameOver()
        {
            lineVerticalScript.CanMoveAway = true;
            // A ring that is already fading is not also shrunk, so the two animator flags are
            // never both set by this call.
            if (!animator.GetBool(gameManager.strIsToTransparent))
            {
                // Включить анимацию изменения в размере.
                animator.SetBool(gameManager.strIsScaleDown, true);
            }
        }

        /// <summary>
        /// Приводим круг в первоначальное состояние.
        /// </summary>
        public void SetInitial()
        {
            // Включить объект.
            gameObject.SetActive(true);
            // Выключить анимации.
            animator.SetBool(gameManager.strIsScaleDown, false);
            // Both animator flags are cleared so that a ring reused after hiding or game over
            // starts from the normal state.
            animator.SetBool(gameManager.strIsToTransparent, false);
            // На всякий случай включить отображение обоих половин круга.
            circleDown.gameObject.SetActive(true);
            circleUp.gameObject.SetActive(true);
            circle4Anim.SetActive(false);
            // Восстановить начальный размер.
            transform.localScale = circleInitScale;
            // Включаем коллайдеры.
            CtrlColliders(true);
        }

        /// <summary>
        /// Изменяет цвет этого круга в случайном порядке. Может быть вызван толко тогда,
        /// когда цвет этого круга один из будущих цветов уровня.
        /// </summary>
        public void CirleColorChange()
        {            
            // Если цвет данного круга не закрашен, закрашиваем его, если же он уже имеет цвет, то закрашиваем
            // все круги в этот цвет.
            if (circleDownSpriteR.color == gameManager.generalColor)
            {
                // Закрашиваем данный круг с шансом 33%
                int rndm = Random.Range(1, 4);

                // Random.Range with ints excludes the upper bound, so rndm is 1, 2 or 3 and a
                // value of 3 gives the one-in-three chance.
                if (rndm == 3)
                {
                    colorCtrl.OneCirclePaint(gameObject);
                }
            }
            else if (circleDownSpriteR.color != gameManager.generalColor)
            {
                // A ring that is already coloured spreads its colour to all rings through
                // ColorCtrl.
                colorCtrl.PaintAll(circleDownSpriteR.color);
            }
        }
    }
}
