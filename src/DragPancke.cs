/*
 * Lets the player drag a UI button to drop pancakes. The button follows the pointer, and on
 * release it either springs back, when let go above the Arrow, or spawns a copy of Global's
 * pancake prefab at the drop point. State is shared through the Global component on the main
 * camera, the static Global.PanCakesNumber count and Global.MyPancakes, whose last entry is the
 * top of the stack. EndDrag is true only while a release is being processed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class DragPancke : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public Text PanScore;
    Text Score;
    bool EndDrag;
    Vector3 storepos;
    Vector3 storeScale;
    public AudioSource cameraMain;
    public AudioClip dragBtnClip;
    private void Start()
    {
        gameObject.GetComponent<Image>().color = Camera.main.GetComponent<Global>().Player.GetComponent<SpriteRenderer>().color;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!EndDrag)
        {
            //设置初始状态
            storepos = transform.position;
            storeScale = transform.localScale;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!EndDrag)
        {
            // Stops any scale or return tween still running, so it does not pull the button away
            // from the pointer.
            transform.DOKill();
            transform.position = Input.mousePosition;
            transform.DOScale(1f, 0.1f);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        cameraMain.GetComponent<AudioSource>().PlayOneShot(dragBtnClip);
        if (!EndDrag)
        {
            EndDrag = true;
            // When released above the Arrow, no pancake is made: the button shrinks back to 0.56
            // and returns to where the drag began.
            if (transform.position.y > Camera.main.GetComponent<Global>().Arrow.transform.position.y)
            {
                transform.DOKill();
                transform.DOScale(0.56f, 0.1f);
                transform.DOMove(storepos, 0.1f);
                EndDrag = false;
            }
            else
            {
                Global.PanCakesNumber += 1;
                PanScore.text = Global.PanCakesNumber.ToString();
                Vector3 dropPos = Camera.main.ScreenToWorldPoint(transform.position);
                if (Camera.main.GetComponent<Global>().MyPancakes.Count > 0)
                {
                    // A drop below the current top is lifted to 0.5 above it; for example, a top
                    // at y 1.2 and a drop at y 0.4 give y 1.7.
                    if (dropPos.y < Camera.main.GetComponent<Global>().MyPancakes[Camera.main.GetComponent<Global>().MyPancakes.Count - 1].transform.position.y)
                    {
                        dropPos.y = Camera.main.GetComponent<Global>().MyPancakes[Camera.main.GetComponent<Global>().MyPancakes.Count - 1].transform.position.y + 0.5f;
                    }
                }
                Camera.main.GetComponent<Global>().PhysicPancake.GetComponent<SpriteRenderer>().color = Camera.main.GetComponent<Global>().Player.GetComponent<SpriteRenderer>().color;
                GameObject pancake = Object.Instantiate(Camera.main.GetComponent<Global>().PhysicPancake, new Vector3(dropPos.x, dropPos.y, 0f), Quaternion.Euler(0, 0, 0));
                pancake.GetComponent<SpriteRenderer>().sortingOrder = Global.PanCakesNumber;
                Camera.main.GetComponent<Global>().MyPancakes.Add(pancake);// 松开游戏物体后放置为结果位置
                transform.DOKill();
                transform.DOScale(0.56f, 0.0f);
                transform.GetChild(0).GetComponent<Image>().DOKill();
                // The child image flashes to 0.8 alpha at once, then fades out over 1.5 seconds.
                transform.GetChild(0).GetComponent<Image>().DOFade(0.8f,0);
                transform.GetChild(0).GetComponent<Image>().DOFade(0, 1.5f);
                transform.position = storepos;
                EndDrag = false;
                Vector3 restPos = Camera.main.ScreenToWorldPoint(transform.position);
                if (Camera.main.GetComponent<Global>().MyPancakes.Count>1)
                {
                    // After the Add, Count - 2 is the previous top. If it lies less than 3 units
                    // below the button's rest point in world space, the camera grows; for example,
                    // rest y 2 and previous top y -0.5 differ by 2.5.
                    if (restPos.y - Camera.main.GetComponent<Global>().MyPancakes[Camera.main.GetComponent<Global>().MyPancakes.Count - 2].transform.position.y < 3f)
                     Camera.main.GetComponent<Global>().GrowCamera();
                }
            }
        }
    }
}
