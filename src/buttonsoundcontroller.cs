/*
 * Sound on/off button. Start restores the saved Sound preference into the static flag, the button
 * sprite and the global listener volume. togglesound flips all three and saves the new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonsoundcontroller : MonoBehaviour {
	// Use this for initialization
	public static bool sound = true;
	public Sprite soundon;
	public Sprite soundoff;
	public Button soundbtn;

	void Start () {
		// GetInt returns 0 for a missing key, so a first run starts muted.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			sound = true;
			soundbtn.image.sprite = soundon;
			AudioListener.volume = 1;
		}else if(PlayerPrefs.GetInt ("Sound") == 0){
			sound = false;
			soundbtn.image.sprite = soundoff;
			AudioListener.volume = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void togglesound(){
		if (sound) {
			sound = false;
			soundbtn.image.sprite = soundoff;
			AudioListener.volume = 0;
			PlayerPrefs.SetInt ("Sound", 0);
		}else if (!sound) {
			sound = true;
			soundbtn.image.sprite = soundon;
			AudioListener.volume = 1;
			PlayerPrefs.SetInt ("Sound", 1);
		}
	}
}
