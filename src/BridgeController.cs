/*
 * Shows the Bridge object while a Player-tagged collider is inside the trigger and hides it when
 * one leaves. It plays the shared door-close sound on entry and door-open sound on exit. Start
 * finds both sounds by path, replacing any values set in the inspector.
 */
using UnityEngine;

public class BridgeController : MonoBehaviour
{
    public AudioSource openSound;
    public AudioSource closeSound;
    public GameObject Bridge;
    // Start is called before the first frame update
    void Start()
    {
        openSound = GameObject.Find("/Sound/DoorOpen").GetComponent<AudioSource>();
        closeSound = GameObject.Find("/Sound/DoorClose").GetComponent<AudioSource>();
    }
    public void OnTriggerEnter(Collider Col)
    {
        if (Col.transform.tag == "Player")
        {
            Bridge.SetActive(true);
            // The sound is not restarted while already playing, so balls entering close together
            // play it once.
            if(!closeSound.isPlaying)
            {
                closeSound.Play();
            }
        } 
    }

    public void OnTriggerExit(Collider Col)
    {
        if (Col.transform.tag == "Player") 
        {
            Bridge.SetActive(false);
            if(!openSound.isPlaying)
            {
                openSound.Play();
            }
        } 
    }
}
