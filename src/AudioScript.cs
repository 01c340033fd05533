using UnityEngine;
/// <summary>
/// Wraps an AudioSource so callers can start the assigned clip without restarting it mid-play.
/// </summary>
public class AudioScript : MonoBehaviour
{
    public AudioSource source;
    public AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        source.clip=clip;
    }
    public void Stop()
    {
        source.Stop();
    }
    /// <summary>
    /// Does nothing if already playing, so repeated calls do not restart the track.
    /// </summary>
    public void play()
    {
        if (!source.isPlaying)
        {
            source.Play();
        }
    }
}
