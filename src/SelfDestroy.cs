using UnityEngine;

//This script deletes the GameObject after the specified lifeline.
public class SelfDestroy : MonoBehaviour {
    public float lifeline;

	void Start () {
        // Lifeline is in seconds; zero destroys it at the end of this frame.
        Destroy(gameObject, lifeline);
	}
	
	void Update () {
	
	}
}
