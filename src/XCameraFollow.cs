/*
 * Keeps the camera on part-3's x plus an offset and picks one of the first four background sprites
 * at random. While isTimeSlowingDown is set, Time.timeScale falls by 1.2 per scaled second, and
 * the camera sits 0.25 to the right of the player instead of using the offset. In every other
 * frame the time scale is set back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class XCameraFollow : MonoBehaviour
{

    public Transform player;

    public Vector3 offSet;

    public bool isTimeSlowingDown = false;

    public Sprite[] bg;

    public SpriteRenderer bgSprRen;

    public float time = 1f;

    private SausageControl sausageControl;

    private void Awake()
    {
        base.gameObject.AddComponent<Service_hotDog>();
    }

    void Start()
    {
        sausageControl = FindObjectOfType<SausageControl>();

        player = GameObject.Find("part-3").transform;

        transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z) + offSet;

        bgSprRen = transform.GetChild(0).GetComponent<SpriteRenderer>();

        // With int bounds, Random.Range leaves out 4, so ran is 0 to 3 and bg needs at least four
        // sprites.
        int ran = Random.Range(0, 4);

        bgSprRen.sprite = bg[ran];
    }

    void Update()
    {
        // Once time reaches 0.1 or less, the else branch runs and the time scale returns to 1.
        if (isTimeSlowingDown && time > 0.1f)
        {
            time -= 1.2f * Time.deltaTime;

            Time.timeScale = time;

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.position.x, transform.position.y, transform.position.z), 5f) + new Vector3(0.25f,0.0f,0.0f);
        }
        else
        {
            Time.timeScale = 1.0f;
        }


    }

    void LateUpdate()
    {
        if (!isTimeSlowingDown)
        {
            // The MoveTowards step of 5 is per frame and is not scaled by deltaTime.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.position.x, transform.position.y, transform.position.z), 5f) + offSet;
        }
    }
}
