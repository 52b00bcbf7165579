/*
 * Moves the camera toward the player on X and Y only once the player strays farther than a margin
 * on that axis, then keeps the camera inside a rectangle set by minXAndY and maxXAndY. The work
 * runs each physics step, and only while the player object is active in the hierarchy. Z is never
 * changed.
 */
using UnityEngine;

public class Camerafollow : MonoBehaviour
{



	/// <summary>
	/// Upper corner of the area the camera centre may occupy; minXAndY is the lower corner, and
	/// both are applied after smoothing.
	/// </summary>
	public Vector2 maxXAndY;

	public Vector2 minXAndY;

	private float yPosMin;

	[SerializeField]
	private Transform player;

	public float xMargin = 1f;

	public float yMargin = 1f;

	/// <summary>
	/// Fraction per second used as the Lerp factor. With a step of 0.02 s, 0.05 gives t = 0.001, so
	/// each step covers a thousandth of the remaining gap.
	/// </summary>
	public float xSmooth = 0.05f;

	public float ySmooth = 0.05f;

	public static Camerafollow camfollow;

	private bool CheckXMargin()
	{
		return Mathf.Abs (base.transform.position.x - this.player.position.x) > this.xMargin;
	}

	private bool CheckYMargin()
	{
		return Mathf.Abs (base.transform.position.y - (this.player.position.y)) > this.yMargin;
	}

	private void FixedUpdate()
	{
		if (this.player.gameObject.activeInHierarchy) {
			this.TrackPlayer ();
		}
	}

	private void TrackPlayer()
	{
		float newX = this.transform.position.x;
		float newY = this.transform.position.y;
		if (this.CheckXMargin ()) {
			newX = Mathf.Lerp(this.transform.position.x, this.player.position.x, this.xSmooth * Time.deltaTime);
		}
		if (this.CheckYMargin ()) {
			newY = Mathf.Lerp(this.transform.position.y, this.player.position.y, this.ySmooth * Time.deltaTime);
		}
		// Clamping runs even when neither margin is exceeded, so a camera placed outside the
		// bounds is snapped back in.
		newX = Mathf.Clamp(newX, this.minXAndY.x, (this.maxXAndY.x));
		newY = Mathf.Clamp(newY, this.minXAndY.y, (this.maxXAndY.y));

		this.transform.position = new Vector3(newX, newY, this.transform.position.z);
	}
}
