/*
 * Hides the Door object while a Player-tagged collider is inside the trigger and shows it again
 * when one leaves. It plays the shared door-open sound on entry and door-close sound on exit.
 * Start finds both sounds by path, replacing any values set in the inspector.
 */
using UnityEngine;

public class DoorController : MonoBehaviour
{
    public AudioSource openSound;
    public AudioSource closeSound;
    public GameObject Door;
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
            Door.SetActive(false);
            // The sound is not restarted while already playing, so balls entering close together
            // play it once.
            if(!openSound.isPlaying)
            {
                openSound.Play();
            }
        } 
    }

    public void OnTriggerExit(Collider Col)
    {
        if (Col.transform.tag == "Player") 
        {
            Door.SetActive(true);
            if(!closeSound.isPlaying)
            {
                closeSound.Play();
            }
        } 
    }
}
