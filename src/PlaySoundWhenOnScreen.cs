/*
 * Fades a sound in while the main camera's x is within 28.5 units on either side of the object,
 * and fades it out otherwise. Volume eases toward the target each frame. Any time scale below 0.9
 * mutes it at once.
 */
using UnityEngine;

public class PlaySoundWhenOnScreen : MonoBehaviour
{
    public AudioSource soundToPlayOnScreen;
    private float targetVolume;
    private GameObject cameraObject;
    public float fadeSpeed = 0.05f;

    private void Start()
    {
        cameraObject = Camera.main.gameObject;
    }

    private void Update()
    {
        if (cameraObject.transform.position.x > (transform.position.x - 28.5f))
        {
            if (cameraObject.transform.position.x < (transform.position.x + 28.5f))
            {
                targetVolume = 1f;
            }
            else
            {
                targetVolume = 0f;
            }
        }
        else
        {
            targetVolume = 0f;
        }

        // The Lerp fraction is fadeSpeed × deltaTime × 50. At 0.05 and 60 fps that is about 0.042
        // of the remaining gap per frame.
        soundToPlayOnScreen.volume = Mathf.Lerp(soundToPlayOnScreen.volume, targetVolume, fadeSpeed * Time.deltaTime * 50);

        if (Time.timeScale < 0.9f)
        {
            soundToPlayOnScreen.volume = 0f;
        }
    }
}
