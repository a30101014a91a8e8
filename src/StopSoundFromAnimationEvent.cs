using UnityEngine;

public class StopSoundFromAnimationEvent : MonoBehaviour
{
    public AudioSource audioSource;

    //type of script...Component
    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Only 0 stops the sound, since animation events pass an int and any other value is ignored.
    /// </summary>
    public void SetSoundStop(int shouldStop)
    {
        if (shouldStop == 0)
        {
            audioSource.Stop();
        }
    }
}
