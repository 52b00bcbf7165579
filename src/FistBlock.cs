/*
 * Shows one block variant by swapping the sprite and turning on only that variant's collider.
 */
using UnityEngine;

public class FistBlock : MonoBehaviour
{

	public SpriteRenderer spr;

	public Sprite[] blockSpr;

	public Collider2D[] blockCollider;


	void Start ()
	{

	}

	void Update ()
	{

	}

	public void RandomBlock (int index) {
		// Loops over the sprite count, so blockCollider needs at least as many entries. An index
		// outside the range disables every collider and leaves the sprite unchanged.
		for (int i = 0; i < blockSpr.Length; i++) {
			if (i == index) {
				spr.sprite = blockSpr [index];
				blockCollider [i].enabled = true;
			}
			else {
				blockCollider [i].enabled = false;
			}
		}
	}
}
