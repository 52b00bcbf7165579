/*
 * Raises the water under the jelly cube and ends the run when the two collide. While the cube is
 * far above, only the shared gameManager.waterSpeed is written. Close up, a velocity of 1.25 is
 * applied. A collision stops the water, destroys the cube, signals tapToPlay and requests ads.
 */
using UnityEngine;

public class water : MonoBehaviour
{

	public GameObject jellyCube;

	public GameObject mainCamera;

	public GameObject deadParticles;

	public GameObject gameOverMenu;

	public AudioClip[] sounds;

	private Vector3 jellyCubePos;

	public Service_pelvetec service;

	private bool waterUp = true;

	private void Update ()
	{
		if (this.waterUp) {
			// Example: cube at y 10 and water at y 7 gives 3 > 2.5, so this frame leaves the
			// Rigidbody velocity as it was.
			if (this.jellyCube.transform.position.y - this.transform.position.y > 2.5) {
				gameManager.waterSpeed = 250f * Time.deltaTime;
			}
			else {
				gameManager.waterSpeed = 1.25f;
				this.GetComponent <Rigidbody> ().velocity = new Vector3 (0f, gameManager.waterSpeed, 0f);
			}
		}
		else {
			// After the collision clears waterUp, the body is made kinematic so physics no longer
			// moves it.
			this.GetComponent <Rigidbody> ().isKinematic = true;
		}
	}
		void OnCollisionEnter (Collision coll) {
			if (coll.gameObject.tag == "jellyCube") {
				// Particles appear at x 0 and fixed z 5.58, using only the cube's height.
				this.jellyCubePos = new Vector3 (0f, this.jellyCube.transform.position.y, 5.58f);
				this.waterUp = false;
				this.mainCamera.GetComponent <cameraFollow> ().cameraActive = false;
				this.jellyCube.GetComponent <JellyCube> ().enabled = false;
				Destroy(coll.gameObject);
				Instantiate (this.deadParticles, this.jellyCubePos, Quaternion.Euler (270f, 0f, 0f));
				Camera.main.GetComponent <tapToPlay> ().gameOver = true;
				// Needs at least four clips in sounds.
				this.GetComponent<AudioSource>().PlayOneShot(this.sounds[3]);
				service.CallShowAds();
			}
		}

		public void playSounds (int x)
		{
			this.GetComponent<AudioSource>().PlayOneShot(this.sounds[x]);
		}


}
