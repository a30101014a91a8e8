/*
 * Plays the assigned sound whenever a Player-tagged object enters this trigger or collides with
 * this object.
 */
using UnityEngine;

public class PlaySoundFromTrigger : MonoBehaviour
{

	// FIELDS
	public AudioSource soundToPlayWhenTriggered;

	// UNITY FUNCTIONS
	private void OnTriggerEnter2D(Collider2D other)
	{

		if(other.tag == "Player")
		{
			soundToPlayWhenTriggered.Play();

		}
	}

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            soundToPlayWhenTriggered.Play();

        }
    }
}
