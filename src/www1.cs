/*
 * Spawns DynamicParticle prefabs from Resources under particlesParent from 1.2 s to 6 s after
 * Start, and plays an AudioSource during that time. TapClose then stops the sound and disables the
 * component.
 */
using UnityEngine;

public class www1 : MonoBehaviour {

    private bool isstart = false;
	public Vector3 particleForce;
	public DynamicParticle.STATES particlesState;
	public Transform particlesParent;

	private float SPAWN_INTERVAL = 0.01f;
	/// <summary>
	/// float.MinValue lets the first eligible frame spawn at once.
	/// </summary>
	private float lastSpawnTime = float.MinValue;
	public float PARTICLE_LIFETIME = 2f;

	// Use this for initialization
	void Start () {
        Invoke("TapClose",6f);
        Invoke("TapStart", 1.2f);
    }
	
	// Update is called once per frame
	void Update () {

		// It spawns at most one particle per frame. At 60 fps a frame lasts about 0.017 s, which
		// is longer than the 0.01 s interval, so every frame spawns.
		if ((lastSpawnTime + SPAWN_INTERVAL < Time.time)&&(isstart==true)) {
			GameObject go 		  	= (GameObject) Instantiate(Resources.Load("DynamicParticle"));
			go.transform.parent 	= particlesParent;
			go.GetComponent<SpriteRenderer>().sortingOrder = 1;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.GetComponent<Rigidbody2D> ().AddForce(particleForce);

            // A random offset of up to 0.001 on each axis keeps particles from starting at exactly
            // the same point.
            go.transform.localPosition=new Vector3 (UnityEngine.Random.Range (-0.001f,0.001f),UnityEngine.Random.Range (-0.001f,0.001f),0);
			lastSpawnTime = Time.time;
		}
	}

    void TapStart()
    {
        isstart = true;

        GetComponent<AudioSource>().Play();
    }

    void TapClose()
    {
        isstart = false;

        GetComponent<AudioSource>().Stop();

        GetComponent<www1>().enabled = false;
    }
}
