/*
 * Draws a thin black LineRenderer string from this object to the bob, refreshing both endpoints
 * each frame so it follows their movement.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour {
    private LineRenderer lr;
    public GameObject bob;
    
    	void Start () {
      lr = GetComponent<LineRenderer>();
      lr.SetPosition(0, transform.position);
      lr.SetPosition(1, bob.transform.position);
      lr.startWidth = 0.05f;
      lr.startColor = Color.black;
  	}
  
  	void Update () {
    	lr.SetPosition(0, transform.position);
      lr.SetPosition(1, bob.transform.position);
  	}
}
