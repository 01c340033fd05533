/*
 * Boundary trigger: any collider tagged Player that enters it is sent back to its spawn point
 * through BallMovement.respawn.
 */
using UnityEngine;

public class BatasController : MonoBehaviour
{
    BallMovement ballmove;
    public void OnTriggerEnter(Collider Col)
    {
        if (Col.transform.tag == "Player")
        {
            ballmove=Col.GetComponent<BallMovement>();
            ballmove.respawn();
        } 
    } 
}
