/*
 * Moves an object with iTween in an endless loop chosen once at start: either linear
 * back-and-forth travel between two positions, or continuous 360-degree turns about z. Each
 * tween's oncomplete callback names the method that starts the next tween. The two move methods
 * therefore call each other, and Rotate calls itself.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
    public Vector3 startPosition;
    public Vector3 endPosition;
    /// <summary>
    /// Duration in seconds of each single leg or full turn.
    /// </summary>
    public float time;
    public bool shouldRotate;

	void Start () {
	    if (!shouldRotate) {
            HorizontalMovementToEndPosition();
        } else {
            Rotate();
        }
        
	}

    private void HorizontalMovementToEndPosition() {
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", endPosition.x,
            "y", endPosition.y,
            "z", endPosition.z,
            "easeType", iTween.EaseType.linear, 
            "time", time, 
            "oncomplete", "HorizontalMovementToStartPosition", 
            "oncompletetarget", gameObject));
    }

    private void HorizontalMovementToStartPosition() {
        iTween.MoveTo(gameObject, iTween.Hash(
            "x", startPosition.x,
            "y", startPosition.y,
            "z", startPosition.z,
            "easeType", iTween.EaseType.linear, 
            "time", time, 
            "oncomplete", "HorizontalMovementToEndPosition",
            "oncompletetarget", gameObject));
    }

    private void Rotate() {
        iTween.RotateAdd(gameObject, iTween.Hash(
            "z", 360f, 
            "easeType", iTween.EaseType.linear,
            "time", time,
            "oncomplete", "Rotate",
            "oncompletetarget", gameObject));
    }
	
}
