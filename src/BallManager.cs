using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's balls not yet used. Each tap releases the first one to physics; the count left gives
/// the level's stars.
/// </summary>
public class BallManager : MonoBehaviour
{
    public List<GameObject> balls;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && balls.Count > 0)
        {
            balls[0].GetComponent<Rigidbody2D>().isKinematic = false;
            balls.RemoveAt(0);
        }
    }
}
