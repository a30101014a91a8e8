/*
 * On collisions, plays the crash sound once per reset against an Untagged object, and starts the
 * roll sound at speeds at or above the threshold.
 */
using UnityEngine;

public class PlaySoundOnImpact : MonoBehaviour
{

	// FIELDS
	public float hitForceThresholdToPlaySound = 15f;

	public Rigidbody2D rigidbody2d;
	public AudioSource rollSound;
	public AudioSource crashSound;

	float pervousVelocity;
	public bool playSoundOnFirstImpact = true;
	bool playedCrashLandingSound;

	private void OnCollisionEnter2D(Collision2D other)
	{

		if(!playedCrashLandingSound && playSoundOnFirstImpact && other.gameObject.tag == "Untagged")
		{
			crashSound.Play();
			playedCrashLandingSound = true;
		}

		if(Mathf.Abs(rigidbody2d.velocity.magnitude) >= hitForceThresholdToPlaySound && !rollSound.isPlaying )
		{
			rollSound.Play();
		}
	}

	/// <summary>
	/// Clears the once-only flag so the next Untagged contact plays the crash sound again.
	/// </summary>
	private void EnemyReset()
	{
		playedCrashLandingSound = false;
	}
}
