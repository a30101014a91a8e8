using UnityEngine;

public class SetFadeOnAudioWhenLoading : MonoBehaviour
{
    public AudioSource audioSource; //need this at the start so we can reset volume on exit

    private bool shouldFade = false;//when on loading screen, should I fade down/in yet?

    //the volume that will be lerped to
    private float targetVolume;
    private bool temp = false;

    private void Start()
    {
        // Every scene load starts from silence and fades music up.
        FadeAllMusic(true);
    }

    //this is invoked from the Main Menu button to fade out the audio
    //also invoked from other scenes to fade in audio.
    public void FadeAllMusic(bool shouldFadeIn)
    {
        // The volume jumps to the start value first so the fade always covers the full range.
        if (shouldFadeIn)
        {
            audioSource.volume = 0;
            targetVolume = 1;
        }
        else
        {
            audioSource.volume = 1;
            targetVolume = 0;
        }
    }

    //update the background audio on an unscaled timeline (timeScale set to 0)
    private void Update()
    {
        // Unscaled time keeps the fade running while timeScale is 0 on loading or pause screens.
        audioSource.volume = Mathf.Lerp(audioSource.volume, targetVolume, 2.5f * Time.unscaledDeltaTime);
    }
}
