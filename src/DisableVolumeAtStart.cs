using UnityEngine;

/// <summary>
/// Stays silent for one clip length, measured in scaled game time, then restores full volume.
/// </summary>
public class DisableVolumeAtStart : MonoBehaviour
{

	// FIELDS
	public AudioSource audioSource;

	// UNITY FUNCTIONS

	private void Start()
	{
		// Turn off the volume so it doesn't play until it's changed back to 1f.
		audioSource.volume = 0f;

		// Turn the volume back on.
		Invoke("TurnOnVolume", audioSource.clip.length);

	}
	
	// CUSTOM FUNCTIONS
	private void TurnOnVolume()
	{
		
		audioSource.volume = 1f;
	
	}
}
