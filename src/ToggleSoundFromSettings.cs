/*
 * Enables or disables an AudioSource from a stored setting, using the music or the sound-effects
 * key depending on isMusic. It uses the object's own AudioSource if none is assigned.
 */
using UnityEngine;

public class ToggleSoundFromSettings : MonoBehaviour
{
    public bool isMusic;
    public AudioSource audioSource;

    private void Start()
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
        LoadSoundSettings();
    }

    public void LoadSoundSettings()
    {
        if (!isMusic)
        {
            // Only stored values above 0 enable the source.
            audioSource.enabled = SecurePlayerPrefs.GetInt("ToggleSoundEffectsAudio") > 0 ? true : false;
        }
        else
        {
            audioSource.enabled = SecurePlayerPrefs.GetInt("ToggleMusicAudio") > 0 ? true : false;
        }
    }
}
