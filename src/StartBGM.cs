/*
 * Keeps a music AudioSource alive across scene loads. play starts it only when silent, so repeated
 * calls never restart the track.
 */
using UnityEngine;

public class StartBGM : MonoBehaviour {
	// Use this for initialization
	private AudioSource _audiosource;

	void Awake(){
		DontDestroyOnLoad (transform.gameObject);
		_audiosource = GetComponent<AudioSource> ();
	}

	void Start () {
		play ();
	}
	public void play(){
		if (!_audiosource.isPlaying) {
			_audiosource.Play ();
		}
	}
	public void stop(){
			_audiosource.Stop ();
	}
}
