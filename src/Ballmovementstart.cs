/*
 * Moves a decorative ball on the start screen. Until the player gives input, it drifts under a
 * constant diagonal force; keyboard input or backward tilt stops the drift for good. It has no
 * joystick mode. destroy, called by the start screen's finish trigger, lowers the ball count held
 * by StartTitleGameController and removes the ball after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ballmovementstart : MonoBehaviour
{
    float speed = 50f;
    float movedegree = 0.5f;
    private Rigidbody rigid;
    private Vector3 move, posawal;
    public string inputmode;
    private bool moveable = true;
    private bool iddle=true;
    StartTitleGameController game;
    void Start()
    {
        if(Application.platform==RuntimePlatform.Android)
        {
            inputmode="tilt";
        }
        else 
        {
            inputmode="pc";
        }
        rigid = GetComponent<Rigidbody>();
        posawal = new Vector3(rigid.transform.position.x, rigid.transform.position.y, rigid.transform.position.z);
        game=GameObject.Find("MapLvlStartScreen").GetComponent<StartTitleGameController>();
    }
    void FixedUpdate()
    {
            // The idle force is (0.1, 0, -0.1) * 50 = (5, 0, -5) on every physics step. It is
            // added outside the velocity check below, so the drift is not capped.
            if(iddle)
            {
                move = new Vector3(0.1f, 0, -0.1f);
                rigid.AddForce(move * speed);
            }
            if(moveable)
            {
                move=Vector3.zero;
                if (inputmode == "pc")
                {
                    ReadInputkeyboard();
                }
                if (Application.platform == RuntimePlatform.Android && inputmode == "tilt")
                {
                    readinputPhone();
                }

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
        // Keyboard input is ignored while the static GameController.finish flag is set.
        if(!GameController.finish){
            if (Input.GetKey(KeyCode.D))
            {
                move = new Vector3(movedegree, 0, 0);
                iddle=false;
            }
            if (Input.GetKey(KeyCode.A))
            {
                move = new Vector3(-movedegree, 0, 0);
                iddle=false;
            }
            if (Input.GetKey(KeyCode.W))
            {
                move = new Vector3(0, 0, movedegree);
                iddle=false;
            }
            if (Input.GetKey(KeyCode.S))
            {
                move = new Vector3(0, 0, -movedegree);
                iddle=false;
            }
        } 
    }
    public void readinputPhone()
    {
        move = new Vector3((1.5f*Input.acceleration.x), 0, Input.acceleration.y);
        // Only backward tilt (negative z) clears iddle. Sideways or forward tilt still moves the
        // ball but leaves the drift running.
        if (move.z < 0)
        {
            move.z = 1.5f*move.z;
            iddle = false;
        } 
    }
    public void respawn()
    {
        rigid.transform.position=posawal;
        move=Vector3.zero;
        rigid.velocity = Vector3.zero;
    }
    public void destroy()
    {
        // The count drops at once, before the one-second delay that precedes removal.
        game.JumlahBola--;
        // This stops input force only; if iddle is still true, the drift in FixedUpdate keeps
        // pushing until the ball is destroyed.
        moveable=false;
        StartCoroutine(dest());
    }
    IEnumerator dest()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
