/*
 * Sets up a level. It resets the static finish flag and spawns JumlahBola balls and three star
 * pickups at marker objects found by name. It resets the static star count that CekFinish reads
 * when saving results. Update lights the HUD star icons as that count rises, but only while the
 * game is not paused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Static and shared: BallMovement, Ballmovementstart, CekFinish and InitLevel all read it to
    /// stop input or the timer.
    /// </summary>
    public static bool finish = false;
    public int JumlahBola = 1;
    public GameObject BallPrefab;
    public GameObject StartPos;
    private GameObject FinishPos;
    private GameObject Ball;
    public GameObject StarPrefab;
    public Image UIstar1, UIstar2, UIstar3;
    public Sprite staron, staroff;
    private GameObject StarPos,Star1, Star2, Star3;
    public static int star;
    void Start()
    {
        finish=false;
        StartPos = GameObject.Find("Start");
        spawnBall();
        spawnStar();
        star=0;
        staron=Resources.Load<Sprite>("s1");
        staroff=Resources.Load<Sprite>("s2");
        UIstar1= GameObject.Find("Star1").GetComponent<Image>();
        UIstar2= GameObject.Find("Star2").GetComponent<Image>();
        UIstar3= GameObject.Find("Star3").GetComponent<Image>();
        UIstar1.sprite = staroff;
        UIstar2.sprite = staroff;
        UIstar3.sprite = staroff;
    }
    void Update()
    {
        if(!navigation.paused)
        {
            // Each frame lights only the icon matching the current count; earlier icons stay lit
            // from earlier frames, so a count going 1 then 2 lights Star1 then Star2.
            if(star==1)
            {
                UIstar1.sprite=staron;
            }
            else if(star==2)
            {
                UIstar2.sprite=staron;
            }
            else if(star==3)
            {
                UIstar3.sprite=staron;
            }
        }
    }
    public void spawnBall()
    {
        // The first ball spawns at "Start" and ball i spawns at "Start"+i, so three balls use
        // Start, Start1 and Start2. Ball keeps only the last one.
        for(int i=0;i<JumlahBola;i++)
        {
            if(i>0)
            {
                StartPos=GameObject.Find("Start"+i.ToString());
            }
            Ball = Instantiate(BallPrefab, StartPos.transform.position, Quaternion.identity);
        }
    }
    public void spawnStar()
    {
        for(int i=1;i<=3;i++)
        {
            // The markers must be named "Star (1)" through "Star (3)".
            StarPos=GameObject.Find("Star ("+i.ToString()+")");
            if(i==1)
            {
                Star1 = Instantiate(StarPrefab, StarPos.transform.position, Quaternion.identity);
            }
            else if(i==2)
            {
                Star2 = Instantiate(StarPrefab, StarPos.transform.position, Quaternion.identity);
            }
            else if(i==3)
            {
                Star3 = Instantiate(StarPrefab, StarPos.transform.position, Quaternion.identity);
            }
        }
    }
    
}
