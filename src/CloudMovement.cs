/*
 * Moves a cloud sprite across the level. While idle, each frame has a chance to launch it from
 * startx at a random depth and speed. While moving, it steps right each frame until it reaches
 * endx, then hides and goes idle again. Levels 47 and up use a wider path.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    private int posz;
    private int poszmin;
    private int poszmax;
    private int startx=-10;
    private int endx=14;
    public float speed;
    public bool ismove;
    private SpriteRenderer gbr;   
    // Start is called before the first frame update
    void Start()
    {
        gbr= this.gameObject.GetComponent<SpriteRenderer>();
        gbr.enabled=false;
        if(InitLevel.level<47)
        {
            endx=14;
            poszmin=-15;
            poszmax=-5;
        }
        else 
        {
            endx=28;
            poszmin=-25;
            poszmax=-5;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!ismove)
        {
            // Integer Random.Range excludes the max, so this gives 0 to 9; only 8 or 9 pass, a 20%
            // chance per frame.
            if(Random.Range(0,10)>7)
            {
                ismove=true;
                // The integer range excludes poszmax, so posz runs from poszmin up to poszmax - 1.
                posz=Random.Range(poszmin,poszmax);
                speed=Random.Range(0.03f,0.07f);
                transform.position=new Vector3(startx,transform.position.y,posz);
            }
        }
        else
        {
            // While paused, the cloud is neither shown nor moved, but it stays in its moving
            // state.
            if(!navigation.paused)
            {
                gbr.enabled=true;
                movecloud();
            }
        }
    }
    public void movecloud()
    {
        if(this.transform.position.x<endx)
        { 
            // speed is added once per frame and is not scaled by frame time.
            this.transform.position=new Vector3(this.transform.position.x+speed,transform.position.y,posz);
        }
        else
        {
            this.transform.position=new Vector3(startx,transform.position.y,posz);
            ismove=false;
            gbr.enabled=false;
        }
    }
}
