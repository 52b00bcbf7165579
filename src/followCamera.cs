using UnityEngine;

public class followCamera : MonoBehaviour {

	public GameObject gameObje;
	public float xPos,zPos;

	// Use this for initialization
	void Start () {
		// Keeps the starting x/z offset; height is pinned at 7 below.
		xPos = transform.position.x - gameObje.transform.position.x;
		zPos = transform.position.z - gameObje.transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(gameObje.transform.position.x+xPos,7f,gameObje.transform.position.z+zPos);
	}
}
