using UnityEngine;

public class StarController : MonoBehaviour {
	public AudioSource source;

	// Use this for initialization
	void Awake () {
		// Looked up by absolute path, so a "Sound/Finish" object must exist in the scene when the
		// star wakes.
		source = GameObject.Find ("/Sound/Finish").GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 100 degrees per second around local Z, frame-rate independent.
		transform.Rotate(new Vector3(0, 0, Time.deltaTime * 100));
	}

	public void OnTriggerEnter(Collider Col) {
		if (Col.transform.tag == "Player") {
			// Skips restarting the clip if another star was just collected.
			if (!source.isPlaying)
			source.Play ();
			GameController.star++;
			// Destroyed right after counting, so each star adds to GameController.star only once.
			Destroy(this.gameObject);
		}
	}
}
