/*
 * Finish-zone trigger that ends a level once every ball is inside it. Awake finds sounds, panel
 * and text objects by path and hides the finish panel. Start reads the ball count. Player
 * colliders raise jmlfinish on entry and lower it on exit. When the count matches, it takes the
 * elapsed time, sets the static GameController.finish flag, and runs Finish to show results,
 * freeze time and save progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CekFinish : MonoBehaviour
{
    public AudioSource source;
    public AudioScript BGMlevel;
    public AudioSource BGMWin;
    public GameObject panelfinish;
    public GameObject panelads;
    public int jmlfinish;
    public int jmlbola;
    private float min, sec, msec;
    public Image UIstar1, UIstar2, UIstar3;
    public Sprite staron;
    public Sprite staroff;
    private GameObject Star1, Star2, Star3;
    public Text textlevel, texttime, textFinish, textFinish1;
    float time;
    void Awake()
    {
        source=GameObject.Find("/Sound/Finish").GetComponent<AudioSource>();
        BGMlevel=GameObject.Find("/Sound/BackgroundMusic").GetComponent<AudioScript>();
        BGMWin=GameObject.Find("/Sound/WinMusic").GetComponent<AudioSource>();
        panelfinish=GameObject.Find("/Canvas/PanelFinish");
        panelads=GameObject.Find("/Canvas/PanelAds");
        staron = Resources.Load<Sprite>("s1");
        staroff = Resources.Load<Sprite>("s2");
        UIstar1 = GameObject.Find("/Canvas/PanelFinish/Star1 Finish").GetComponent<Image>();
        UIstar2 = GameObject.Find("/Canvas/PanelFinish/Star2 Finish").GetComponent<Image>();
        UIstar3 = GameObject.Find("/Canvas/PanelFinish/Star3 Finish").GetComponent<Image>();
        UIstar1.sprite = staroff;
        UIstar2.sprite = staroff;
        UIstar3.sprite = staroff;
        textlevel = GameObject.Find("/Canvas/PanelFinish/TextLevelFinish").GetComponent<Text>();
        texttime = GameObject.Find("/Canvas/PanelFinish/TextTimeFinish").GetComponent<Text>();
        textFinish=GameObject.Find("/Canvas/PanelFinish/TextFinish").GetComponent<Text>();
        textFinish1=GameObject.Find("/Canvas/PanelFinish/TextFinish1").GetComponent<Text>();
        panelfinish.SetActive(false);
    } 
    void Start()
    {
        // Start runs after Awake; the ball count is copied once from the GameController on the
        // object tagged "Level", so later changes to JumlahBola are not seen.
        jmlbola = GameObject.FindGameObjectWithTag("Level").GetComponent<GameController>().JumlahBola;
    }

    public void OnTriggerEnter(Collider Col)
    {
        if (Col.transform.tag == "Player") 
        {
            jmlfinish++;
            // The test is exact equality: with two balls, the first entry gives 1 and the second
            // gives 2, which ends the level.
            if (jmlfinish == jmlbola)
            {
                // The time is taken now, before the half-second wait, so the delay is not counted.
                time = InitLevel.gettime();
                GameController.finish = true;
                StartCoroutine(Finish(Col));
            }
        }  
    }
    IEnumerator Finish(Collider Col)
    {
        yield return new WaitForSeconds(0.5f);
        // Only the ball whose entry ended the level is put to sleep.
        Col.GetComponent<Rigidbody>().Sleep();
        BGMlevel.Stop();
        BGMWin.Play();
        panelfinish.SetActive(true);
        textlevel.text = "Level " + InitLevel.level.ToString();
        // Example: time 75.437 gives min 1, sec 15, and 7543 % 100 = 43 hundredths, shown as
        // "01:15:43".
        min = Mathf.FloorToInt(time / 60);
        sec = Mathf.FloorToInt(time % 60);
        msec = Mathf.FloorToInt(time * 100);
        msec = Mathf.FloorToInt(msec % 100);
        texttime.text = min.ToString("00") + ":" + sec.ToString("00") + ":" + msec.ToString("00");
        // A star count of 1 to 3 lights that many icons; 0 leaves all three off.
        if (GameController.star==1)
        {
            UIstar1.sprite = staron;
        }
        else if (GameController.star ==2)
        {   
            UIstar1.sprite = staron;
            UIstar2.sprite = staron;
        }   
        else if (GameController.star ==3)
        {
            UIstar1.sprite = staron;
            UIstar2.sprite = staron;
            UIstar3.sprite = staron;
        }
        // Time stops after the panel appears; nothing in this method restores it.
        Time.timeScale = 0;
        // Unlocks the next level by creating its key with value 0. Level buttons check only that
        // the key exists, not its value.
        if (!PlayerPrefs.HasKey("Level" + (InitLevel.level + 1).ToString()))
            PlayerPrefs.SetFloat("Level" + (InitLevel.level + 1).ToString(), 0);
        // Record rules: more stars than stored saves both stars and time; equal stars saves only a
        // strictly lower time; fewer stars keeps the old record. A first completion always counts
        // as a record.
        if (PlayerPrefs.HasKey("StarLevel" + InitLevel.level.ToString()))
        {
            int cek = PlayerPrefs.GetInt("StarLevel" + InitLevel.level.ToString());
            if (cek < GameController.star)
            {
                PlayerPrefs.SetInt("StarLevel" + InitLevel.level.ToString(), GameController.star);
                PlayerPrefs.SetFloat("TimeLevel" + InitLevel.level.ToString(), time);
                textFinish.text = "Congratulations!";
                textFinish1.text = "You have a new record!";
            }
            else if (cek == GameController.star)
            {
                if (time < PlayerPrefs.GetFloat("TimeLevel" + InitLevel.level.ToString()))
                {
                    PlayerPrefs.SetFloat("TimeLevel" + InitLevel.level.ToString(), time);
                    textFinish.text = "Congratulations!";
                    textFinish1.text = "You have a new record!";
                }
                else
                {
                    textFinish.text = "Finish";
                    textFinish1.text = string.Empty;
                }
            }
            else
            {
                textFinish.text = "Finish";
                textFinish1.text = string.Empty;
            }
        }
        else
        {
            textFinish.text = "Congratulations!";
            textFinish1.text = "You have a new record!";
            PlayerPrefs.SetInt("StarLevel" + InitLevel.level.ToString(), GameController.star);
            PlayerPrefs.SetFloat("TimeLevel" + InitLevel.level.ToString(), time);
        }
    }
    public void OnTriggerExit(Collider Col)
    {
        if (Col.transform.tag == "Player")
        {
            // A ball that rolls back out no longer counts toward finishing.
            jmlfinish--;
        }
    }
}
