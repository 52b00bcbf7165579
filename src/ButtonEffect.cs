/*
 * Gives a button scale feedback: hover, press and release set fixed scales, and each frame a
 * routine chosen by tag pulses the scale on its own timer. Tag ButtonScale1 runs
 * SingleDirSelfScale, ButtonScale2 runs SlowlySelfScale, and other tags get only the mouse
 * feedback. The pulses change scale by a fixed fraction per frame inside time windows, so the size
 * reached depends on frame rate and is capped or snapped to 1. Unity sends the mouse callbacks
 * only to objects with a Collider.
 */
using UnityEngine;
using System.Collections;

public class ButtonEffect : MonoBehaviour {

    /// <summary>
    /// Each instance overwrites this as it starts, so it refers to the last one started.
    /// </summary>
    public static ButtonEffect Instance;

    private float timer;
    private float timer1;
    private float timer2;
    private float timer3;
    private float scaleSpeed = 0.015f;
    private float scaleSpeed1 = 0.005f;
    private float scaleSpeed2 = 0.0015f;

    void Start () {
        Instance = this;
	}
	
	void Update ()
    {
        if (tag == "ButtonScale1")
        {
            SingleDirSelfScale();
        }
        if (tag == "ButtonScale2")
        {
            SlowlySelfScale();
        }

    }

    void OnMouseEnter()
    {
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    void OnMouseDown()
    {
        transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    void OnMouseUp()
    {
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    void OnMouseExit()
    {

        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    void SelfScale()
    {
        timer += Time.deltaTime;
        // Grows for the first 0.1 s, shrinks for the next 0.1 s with x floored at 1, then one
        // frame only resets the timer.
        if (0 < timer && timer <= 0.1f)
        {
            transform.localScale += transform.localScale * scaleSpeed;
        }
        else if (0.1f < timer && timer <= 0.2f)
        {
            transform.localScale -= transform.localScale * scaleSpeed;
            if (transform.localScale.x < 1.0f)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            timer = 0;
        }
    }

    void SingleDirSelfScale()
    {
        timer1 += Time.deltaTime;
        // Four 0.5 s phases: widen x, narrow it, stretch y, shrink y; past 2 s one frame only
        // resets. At 60 fps, 30 frames of +0.5% give 1.005^30 ≈ 1.16, so x is capped at 1.15; 30
        // frames of −0.5% from 1.15 reach about 0.99, so it snaps to 1.
        if (0 < timer1 && timer1 <= 0.5f)
        {
            transform.localScale += new Vector3(transform.localScale.x * scaleSpeed1, 0, 0);
            if (transform.localScale.x > 1.15f)
            {
                // The clamp also forces y and z back to 1.
                transform.localScale = new Vector3(1.15f, 1, 1);
            }
        }
        else if (0.5f < timer1 && timer1 <= 1.0f)
        {
            transform.localScale -= new Vector3(transform.localScale.x * scaleSpeed1, 0, 0);
            if (transform.localScale.x < 1.0f)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if(1.0f < timer1 && timer1 <=1.5f)
        {
            transform.localScale += new Vector3(0, transform.localScale.y * scaleSpeed1, 0);
            if (transform.localScale.y > 1.15f)
            {
                transform.localScale = new Vector3(1, 1.15f, 1);
            }
        }
        else if(1.5f < timer1 && timer1 <= 2.0f)
        {
            transform.localScale -= new Vector3(0, transform.localScale.y * scaleSpeed1, 0);
            if (transform.localScale.y < 1.0f)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            timer1 = 0;
        }
    }


    void SlowlySelfScale()
    {
        timer2 += Time.deltaTime;
        // After the two 0.6 s phases, an x below 1 is snapped to 1 on one frame and the timer
        // resets on the next; an x of 1 or more resets at once.
        if (0 <= timer2 && timer2 < 0.6f)
        {
            transform.localScale += transform.localScale * scaleSpeed2;
        }
        else if (0.6f <= timer2 && timer2 < 1.2f)
        {
            transform.localScale -= transform.localScale * scaleSpeed2;
        }
        else if(transform.localScale.x < 1.0f)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            timer2 = 0;
        }
    }

    IEnumerator Left_Right_Rotate()
    {
        // Each run waits three seconds, advances timer3 by one frame's delta and applies only the
        // branch timer3 falls into.
        yield return new WaitForSeconds(3);
        timer3 += Time.deltaTime;
        // After the increment this holds only when the frame delta is 0, as when Time.timeScale is
        // 0.
        if (timer3 == 0)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (0 < timer3 && timer3 <= 0.1f)
        {
            transform.Rotate(0, 0, -300f * Time.deltaTime, Space.Self);
        }
        else if(0.1f< timer3 && timer3 <= 0.3f)
        {
            transform.Rotate(0, 0, 300f * Time.deltaTime, Space.Self);
        }
        else if (0.3f < timer3 && timer3 <= 0.5f)
        {
            transform.Rotate(0, 0, -300f * Time.deltaTime, Space.Self);
        }
        else if (0.5f < timer3 && timer3 <= 0.7f)
        {
            transform.Rotate(0, 0, 300f * Time.deltaTime, Space.Self);
        }
        else if (0.7f < timer3 && timer3 <= 0.9f)
        {
            transform.Rotate(0, 0, -300f * Time.deltaTime, Space.Self);
        }
        else if (0.9 < timer3 && timer3 <= 1.1f)
        {
            transform.Rotate(0, 0, 300f * Time.deltaTime, Space.Self);
        }
        else if (1.1f < timer3 && timer3 <= 1.2f)
        {
            transform.Rotate(0, 0, -300f * Time.deltaTime, Space.Self);
        }
        else if(1.2 < timer3 && timer3 <= Random.Range(5,20))
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            yield return null;
        }
        else
        {
            timer3 = 0;
        }
    }
}
