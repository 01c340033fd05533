/*
 * Level-select screen. Start plays menu music, keeps the screen awake, finds the preview widgets
 * and previews the level stored in the static InitLevel.level, so the last chosen level is shown
 * on return. chooselevel stores the chosen number and refreshes the preview. startlevel sets
 * startlvl and loads the "Level" scene, where InitLevel builds the map for that number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ChooseLevel : MonoBehaviour
{
    private StartBGM music;
    public static bool startlvl=false;
    public Text textLevel, texttime;
    public Image LvPrev, UIstar1, UIstar2, UIstar3;
    public Sprite staron;
    public Sprite staroff;
    private float min, sec, msec, time;
    void Awake()
    {
        music = GameObject.Find("BackgroundMusicStart").GetComponent<StartBGM>();
    }
    // Start is called before the first frame update
    void Start()
    {   
        music.play();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        startlvl=false;
        UIstar1 = GameObject.Find("/Canvas/LevelPreview/Star1").GetComponent<Image>();
        UIstar2 = GameObject.Find("/Canvas/LevelPreview/Star2").GetComponent<Image>();
        UIstar3 = GameObject.Find("/Canvas/LevelPreview/Star3").GetComponent<Image>();
        LvPrev = GameObject.Find("/Canvas/LevelPreview/ImageLvPrev").GetComponent<Image>();
        textLevel = GameObject.Find("/Canvas/LevelPreview/TextLevel").GetComponent<Text>();
        texttime = GameObject.Find("/Canvas/LevelPreview/TextTime").GetComponent<Text>();
        staron = Resources.Load<Sprite>("s1");
        staroff = Resources.Load<Sprite>("s2");
        UIstar1.sprite = staroff;
        UIstar2.sprite = staroff;
        UIstar3.sprite = staroff;
        chooselevel(InitLevel.level);
    }
    public void chooselevel(int level)
    {
        InitLevel.level=level;
        previewlevel(level);
    }
    public void startlevel()
    {
        startlvl=true;
        SceneManager.LoadScene("Level");
        // LoadScene finishes on a later frame, so this line still runs here and stops the menu
        // music.
        music.stop();
    }
    public void previewlevel(int level)
    {
        // The preview sprite is loaded by name, e.g. level 12 loads "Prev12" from Resources.
        LvPrev.sprite = Resources.Load<Sprite>("Prev"+level); 
        textLevel.text = "Level "+level;
        // With no saved record, all stars are off and the time reads zeros. A stored value outside
        // 0 to 3 leaves the star sprites as the previous preview left them.
        if(!PlayerPrefs.HasKey("StarLevel"+level.ToString()))
        {
            UIstar1.sprite = staroff;
            UIstar2.sprite = staroff;
            UIstar3.sprite = staroff;
            texttime.text="00:00:00";
        }
        else if(PlayerPrefs.GetInt("StarLevel"+level.ToString())==0)
        {
            UIstar1.sprite = staroff;
            UIstar2.sprite = staroff;
            UIstar3.sprite = staroff;
        }
        else if(PlayerPrefs.GetInt("StarLevel"+level.ToString())==1)
        {
            UIstar1.sprite = staron;
            UIstar2.sprite = staroff;
            UIstar3.sprite = staroff;
        }
        else if(PlayerPrefs.GetInt("StarLevel"+level.ToString())==2)
        {
            UIstar1.sprite = staron;
            UIstar2.sprite = staron;
            UIstar3.sprite = staroff;
        }
        else if(PlayerPrefs.GetInt("StarLevel"+level.ToString())==3)
        {
            UIstar1.sprite = staron;
            UIstar2.sprite = staron;
            UIstar3.sprite = staron;
        }
        // The best time is shown only when a star record exists, using the same
        // minutes:seconds:hundredths layout as the finish panel.
        if (PlayerPrefs.HasKey("StarLevel"+level.ToString()))
        {
            time = PlayerPrefs.GetFloat("TimeLevel"+level.ToString());
            min = Mathf.FloorToInt(time / 60);
            sec = Mathf.FloorToInt(time % 60);
            msec = Mathf.FloorToInt(time * 100);
            msec = Mathf.FloorToInt(msec % 100);
            texttime.text = min.ToString("00") + ":" + sec.ToString("00") + ":" + msec.ToString("00");
        }
    }
    public void clear()
    {
        // Deletes every PlayerPrefs key: records, unlocks, and the sound and joystick settings.
        PlayerPrefs.DeleteAll();
    }
}
