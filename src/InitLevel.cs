/*
 * Builds the level scene for the static level number. Awake applies the saved sound setting,
 * creates the "MapLvl"+level prefab from Resources, and moves the camera and light to one of three
 * preset viewpoints by level range. Start plays the level music. Update shows the running timer
 * until finish is set. gettime gives CekFinish the completion time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InitLevel : MonoBehaviour
{
    public static int level=1;
    public GameObject MapLevel;
    public AudioSource BGMlevel;
    public Text textlevel, texttime;
    public GameObject Cam1Pos, Cam2Pos, Cam3Pos;
    private float min, sec, msec;
    public Camera MainCamera;
    public Light dirlight;
    
    void Awake() 
    {
        MainCamera=GameObject.Find("Main Camera").GetComponent<Camera>();
        dirlight=GameObject.Find("Directional Light").GetComponent<Light>();
        
        // With no saved key, sound defaults to on and 1 is stored. A stored value other than 0 or
        // 1 leaves the volume unchanged.
        if(!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound",1);
            AudioListener.volume = 1f;
        }
        else if(PlayerPrefs.GetInt("Sound")==1)
        {
            AudioListener.volume = 1f;
        }
        else if(PlayerPrefs.GetInt("Sound")==0)
        {
            AudioListener.volume = 0f;        }
        BGMlevel=GameObject.Find("/Sound/BackgroundMusic").GetComponent<AudioSource>();
        MapLevel = (GameObject)Instantiate(Resources.Load("MapLvl" + level.ToString()));
        textlevel.text="Level "+level.ToString();
        // Viewpoint ranges: levels below 47 use Cam1, 47 to 55 use Cam2, and 56 and up use Cam3.
        if(level<47)
        {
            MainCamera.transform.position=Cam1Pos.transform.position;
            MainCamera.transform.rotation=Cam1Pos.transform.rotation;
            dirlight.transform.position=Cam1Pos.transform.position;
        }
        else if(level<56)
        {
            MainCamera.transform.position=Cam2Pos.transform.position;
            MainCamera.transform.rotation=Cam2Pos.transform.rotation;
            dirlight.transform.position=Cam2Pos.transform.position;
        }
        else
        {
            MainCamera.transform.position=Cam3Pos.transform.position;
            MainCamera.transform.rotation=Cam3Pos.transform.rotation;
            dirlight.transform.position=Cam3Pos.transform.position;
        }
            
    }
    void Start()
    {
        BGMlevel.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Once finish is set, the text keeps the last value shown.
        if(!GameController.finish)
        {
            min=Mathf.FloorToInt(Time.timeSinceLevelLoad / 60);
            sec=Mathf.FloorToInt(Time.timeSinceLevelLoad % 60);
            msec=Mathf.FloorToInt(Time.timeSinceLevelLoad * 100);
            msec=Mathf.FloorToInt(msec%100);
            texttime.text=min.ToString("00")+":"+sec.ToString("00")+":"+msec.ToString("00");
        }
    }
    static public float gettime()
    {
        // Counts seconds since this scene loaded, so each level attempt starts from zero.
        return Time.timeSinceLevelLoad;
    }
}
