/*
 * Drives the player ball with physics forces from keyboard, on-screen joystick or device tilt.
 * Start picks the input mode: tilt on Android and pc elsewhere, switched to stick when the saved
 * "Joystick" value is 1. inputmode is static, so all balls share it. FixedUpdate rebuilds the move
 * vector on each physics step and adds force only while the velocity stays inside a small box.
 * respawn, called by BatasController, puts the ball back at its spawn position and blocks input
 * for one second through wakeball.
 */
using System.Collections;
using UnityEngine;

public class BallMovement : MonoBehaviour
{
    float speed = 70f;
    float movedegree = 0.5f;
    private Rigidbody rigid;
    private Vector3 defaultpos, move, posawal;
    public joystickController joystick;
    public static string inputmode;
    private bool moveable = true;
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            inputmode = "tilt";
        }
        else
        {
            inputmode = "pc";
        }
        // On first run 0 is stored so the key exists; stick mode is used only when the stored
        // value is 1.
        if (!PlayerPrefs.HasKey("Joystick"))
        {
            PlayerPrefs.SetInt("Joystick",0);
        }
        else if (PlayerPrefs.GetInt("Joystick")==1)
        {
            inputmode = "stick";
        }
        
        joystick = GameObject.Find("Canvas/PanelGame/Joystick").GetComponent<joystickController>();
        rigid = GetComponent<Rigidbody>();
        posawal = new Vector3(rigid.transform.position.x, rigid.transform.position.y, rigid.transform.position.z);
    }
    void FixedUpdate()
    {
        if(!GameController.finish && moveable)
        {
            move=Vector3.zero;
            if (inputmode == "stick")
                {
                    readinputjoystick();
                }
                if (inputmode == "pc")
                {
                    ReadInputkeyboard();
                }
                if (Application.platform == RuntimePlatform.Android && inputmode == "tilt")
                {
                    readinputPhone();
                }

                // Force is added only while both x and z velocity lie strictly between -5 and 5;
                // beyond that no force is added, but nothing slows the ball.
                if (rigid.velocity.x < 5f)
                {
                    if (rigid.velocity.z < 5f)
                    {
                        if (rigid.velocity.x > -5f)
                        {
                            if (rigid.velocity.z > -5f)
                            {
                                rigid.AddForce(move * speed);
                            }
                        }
                    }
                }
        }
    }
    public void ReadInputkeyboard()
    {
        if(!GameController.finish){
            // D, A, W and S are checked in that order and each one overwrites move, so the last
            // held key wins: holding D and W gives (0, 0, 0.5), with no diagonal.
            if (Input.GetKey(KeyCode.D))
            {
                move = new Vector3(movedegree, 0, 0);
            }
            if (Input.GetKey(KeyCode.A))
            {
                move = new Vector3(-movedegree, 0, 0);
            }
            if (Input.GetKey(KeyCode.W))
            {
                move = new Vector3(0, 0, movedegree);
            }
            if (Input.GetKey(KeyCode.S))
            {
                move = new Vector3(0, 0, -movedegree);
            }
        } 
    }
    public void readinputjoystick()
    {
        move=joystick.retInput();
    }
    public void readinputPhone()
    {
        // Sideways tilt is scaled by 1.5 and backward tilt is scaled again below, e.g.
        // acceleration (0.2, -0.4) gives (0.3, 0, -0.6).
        move = new Vector3((1.5f*Input.acceleration.x), 0, Input.acceleration.y);
        if (move.z < 0)
            move.z = 1.5f*move.z;
    }
    public void respawn()
    {
        rigid.transform.position=posawal;
        move=Vector3.zero;
        // With moveable false, FixedUpdate adds no force until wakeball sets it back one second
        // later.
        moveable=false;
        rigid.velocity = Vector3.zero;
        Debug.Log("sleep");
        StartCoroutine(wakeball());
    }
    IEnumerator wakeball()
    {
        yield return new WaitForSeconds(1);
        moveable=true;
    }
}
