/*
 * Plays the sound once when a 2D collider with the chosen tag enters the trigger. EnemyReset
 * clears the latch so the sound can play again.
 */
using UnityEngine;

public class PlaySoundWhenEnterTriggerTag : MonoBehaviour
{
    public string TagToGetTriggeredBy;
    public AudioSource audioSource;
    private bool hasPlayed;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == TagToGetTriggeredBy && !hasPlayed)
        {
            audioSource.Play();
            hasPlayed = true;
        }
    }

    // Used in ObjectManager
    private void EnemyReset()
    {
        hasPlayed = false;
    }
}
