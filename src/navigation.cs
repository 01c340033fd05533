/*
 * Level-scene controller for pausing, scene changes, saved control options and the orthographic
 * camera. Start restores the joystick and camera-panel preferences and picks the zoom and pan
 * bounds from InitLevel.level. Each frame, unless the movement stick is held, Update zooms on
 * scroll or a two-finger pinch, or pans using JoystickMoveCamera input. The scene-change methods
 * restore time, set the static flags, load scenes and show a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class navigation : MonoBehaviour {
	// Use this for initialization
	public GameObject panelpause;
	public static bool joystickmove;
	/// <summary>
	/// Set before leaving the scene. LoadingScreenLevel shows its loading panel while a load runs
	/// and this is true.
	/// </summary>
	public static bool changelevel;
	public static bool movecamerastat;

	public GameObject joystick;
	public GameObject joysticktoggle;
	public GameObject buttonnextlevel;

	public GameObject Cam;
	public GameObject Camtoggle;
	public Camera maincamera;
	public GameObject PanelCamera;
	public JoystickMoveCamera movecam;
	AdsManager ads;

	public static bool paused = false;
	public float zoomspeed = 0.5f;
	/// <summary>
	/// X and Z camera bounds set in Start for each level range. movecamera accepts a step only if
	/// it stays strictly inside them.
	/// </summary>
	float batascamx1min;
	float batascamx1max;
	float batascamy1min;
	float batascamy1max;
	Vector3 currentpos = Vector3.zero;
	Vector3 camerapos = Vector3.zero;
	Vector3 direction = Vector3.zero;
	Vector3 hitpos = Vector3.zero;

	void Start () {
		changelevel = false;
		ads = GameObject.Find ("Level").GetComponent<AdsManager> ();
		movecam = GameObject.Find ("Canvas/PanelGame/PanelCamera/JoystickMoveCamera").GetComponent<JoystickMoveCamera> ();
		joystick = GameObject.Find ("Canvas/PanelGame/Joystick/BackgroundImage");
		maincamera = GameObject.Find("Main Camera").GetComponent<Camera> ();
		// A missing key reads as 0, so the joystick and the camera panel start hidden.
		if (PlayerPrefs.GetInt ("Joystick") == 0){
			joystick.SetActive(false);
			joysticktoggle.GetComponent<Toggle>().isOn = false;
		}else if (PlayerPrefs.GetInt ("Joystick") == 1){
			joystick.SetActive(true);
			joysticktoggle.GetComponent<Toggle>().isOn = true;
		}
		if (PlayerPrefs.GetInt ("Cam") == 0){
			Cam.SetActive(false);
			Camtoggle.GetComponent<Toggle>().isOn = false;
		}else if (PlayerPrefs.GetInt ("Cam") == 1){
			Cam.SetActive(true);
			Camtoggle.GetComponent<Toggle>().isOn = true;
		}

		// Levels below 47 use size 10 and a tighter box. Levels 47 to 55 use size 20 and levels
		// from 56 up use size 15, and these two ranges share bounds.
		if (InitLevel.level < 47) {
			maincamera.orthographicSize = 10f;
			batascamx1min = -0.8f;
			batascamx1max = 10f;
			batascamy1min = -15f;
			batascamy1max = -5f;
		} else if (InitLevel.level < 56) {
			maincamera.orthographicSize = 20f;
			batascamx1min = 3f;
			batascamx1max = 17f;
			batascamy1min = -23f;
			batascamy1max = -8f;
		} else {
			maincamera.orthographicSize = 15f;
			batascamx1min = 3f;
			batascamx1max = 17f;
			batascamy1min = -23f;
			batascamy1max = -8f;
		}
		if (InitLevel.level == 62) {
			buttonnextlevel.GetComponent<Button>().interactable = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!joystickmove) {
			if ((Input.GetAxis ("Mouse ScrollWheel") > 0f)) {
				zoomin ();
			} else if ((Input.GetAxis ("Mouse ScrollWheel") < 0f)) {
				zoomout ();
			}

			if (Input.touchCount == 2) {
				Touch touchzero = Input.GetTouch (0);
				Touch touchone = Input.GetTouch (1);

				// Comparing the finger distance before and after this frame's movement picks the
				// zoom direction. For example, 100 then 120 pixels zooms in, and equal distances
				// do nothing.
				Vector2 touchzeroprev = touchzero.position - touchzero.deltaPosition;
				Vector2 touchoneprev = touchone.position - touchone.deltaPosition;
				float prevmag = (touchzeroprev - touchoneprev).magnitude;
				float currentmag = (touchzero.position - touchone.position).magnitude;

				if (prevmag > currentmag) {
					zoomout ();
				} else if (prevmag < currentmag) {
					zoomin ();
				}

			}else if(Input.touchCount == 1 || Input.touchCount == 0){
				if (movecamerastat) {
					Vector3 a = movecam.retInput ();
					// Scaling by frame time means a full deflection pans one unit per second.
					movecamera (a.x * Time.deltaTime, a.z * Time.deltaTime);
				}
			}
		}
	}

	public void pause()
	{
		if (!paused)
		{
			paused = true;
			// A timeScale of 0 halts time-scaled motion and physics steps until unpause restores
			// 1.
			Time.timeScale = 0f;
			panelpause.SetActive(true);
		}
	}

	public void unpause()
	{
		if (paused)
		{
			paused = false;
			Time.timeScale = 1f;
			panelpause.SetActive(false);
		}
	}

	public void backtomenu()
	{
		// The scene switch happens after this frame, so the ad call below still runs.
		changelevel = true;
		paused = false;
		Time.timeScale = 1f;
		GameController.finish = true;
		SceneManager.LoadScene ("ChooseLevel");
        ads.ShowRewardedAd();
    }

	public void restart()
	{
		changelevel = true;
		paused = false;
		Time.timeScale = 1f;
		GameController.finish = true;
		SceneManager.LoadScene ("ChooseLevel");
		SceneManager.LoadScene ("Level");
        ads.ShowRewardedAd();
	}

	public void nextlevel()
	{
		changelevel = true;
		paused = false;
		Time.timeScale = 1f;
		GameController.finish = true;
		SceneManager.LoadScene ("ChooseLevel");
		// The next navigation.Start reads the incremented level to choose the camera size and
		// bounds.
		InitLevel.level += 1;
		SceneManager.LoadScene ("Level");
        ads.ShowRewardedAd();
	}

	public void exit(){
		Application.Quit();
	}
	public void Joysticktoggle(bool val){
		if (val) {
			joystick.SetActive(true);
			BallMovement.inputmode = "stick";
			PlayerPrefs.SetInt ("Joystick", 1);
		}else {
			joystick.SetActive(false);
			// With the stick off, Android uses tilt input and every other platform uses pc input.
			if(Application.platform == RuntimePlatform.Android)
				BallMovement.inputmode = "tilt";
			else
				BallMovement.inputmode = "pc";
			PlayerPrefs.SetInt ("Joystick", 0);
		}
	}

	public void CamtoggleF(bool val){
		if (val) {
			Cam.SetActive(true);
			PlayerPrefs.SetInt ("Cam", 1);
		}else {
			Cam.SetActive(false);
			PlayerPrefs.SetInt ("Cam", 0);
		}
	}

	public void zoomin() {
		// Size moves in steps of 2 between 5 and 20. At 6, zooming in would give 4, so nothing
		// changes.
		if (maincamera.orthographicSize - 2f >= 5f) {
			maincamera.orthographicSize -= 2f;
		}
	}

	public void zoomout() {
		if (maincamera.orthographicSize + 2f <= 20f) {
			maincamera.orthographicSize += 2f;
		}
	}

	public void dragmouse() {
			currentpos.z = hitpos.z = camerapos.y;
			direction = Camera.main.ScreenToWorldPoint (currentpos) - Camera.main.ScreenToWorldPoint(hitpos);
			// Negating moves the view opposite to the drag, and dropping y keeps the height fixed.
			direction *= -1;
			//y = 0
			direction = new Vector3(direction.x, 0f, direction.z);
			if (camerapos.x + direction.x > batascamx1min && camerapos.x + direction.x < batascamx1max && camerapos.z + direction.z> batascamy1min && camerapos.z + direction.z < batascamy1max) {
				transform.position = camerapos + direction;
		}
	}

	public void movecamera(float x, float z) {
		camerapos = maincamera.transform.position;
		// The whole step is rejected if either axis would leave the bounds. For example, with max
		// x 10, a camera at 9.99 stepping 0.02 on x stays put.
		if (camerapos.x + x > batascamx1min && camerapos.x + x < batascamx1max && camerapos.z + z> batascamy1min && camerapos.z + z < batascamy1max) {
			maincamera.transform.position = camerapos + new Vector3(x, 0f, z);
		}
	}

	public void tooglecamera() {
		if (PanelCamera.active) {
			PanelCamera.SetActive (false);
		} else {
			PanelCamera.SetActive (true);
		}
	}
}
