/*
 * Eases a SpriteRenderer's alpha toward a goal every frame and forces the color's RGB to white.
 * FadeIn and FadeOut set the goal to 1 or 0, each with its own speed. The Snap methods also jump
 * the alpha straight there. Start captures the starting alpha for later resets.
 */
using UnityEngine;

public class SpriteFader : MonoBehaviour
{
    #region Variables
    public float fadeOutSpeed;
    public float fadeInSpeed;

    private float currentFadeSpeed;
    private float currentFadeGoal;
    private float currentAlpha;

    private SpriteRenderer spriteRender;

    public float startAlpha;

    #endregion Variables

    private void Start()
    {
        spriteRender = gameObject.GetComponent<SpriteRenderer>();
        startAlpha = spriteRender.color.a;
        currentFadeGoal = startAlpha;
        currentAlpha = startAlpha;
    }

    private void Update()
    {
        // currentFadeSpeed is a per-frame Lerp fraction that is not scaled by time. It stays 0
        // until a fade call, so the alpha holds.
        currentAlpha = Mathf.Lerp(currentAlpha, currentFadeGoal, currentFadeSpeed);
        spriteRender.color = new Color(1f, 1f, 1f, currentAlpha);
    }

    public void FadeOut()
    {
        currentFadeSpeed = fadeOutSpeed;
        currentFadeGoal = 0;
    }

    public void FadeIn()
    {
        currentFadeSpeed = fadeInSpeed;
        currentFadeGoal = 1;
    }

    public void SnapVisable()
    {
        FadeIn();
        currentAlpha = 1;
    }

    public void SnapInvisable()
    {
        FadeOut();
        currentAlpha = 0;
    }

    // Used in ObjectManager
    private void EnemyReset()
    {
        // Restores the starting alpha and zeroes the speed, which stops any fade in progress.
        currentAlpha = startAlpha;
        currentFadeGoal = startAlpha;
        spriteRender.color = new Color(1f, 1f, 1f, startAlpha);
        currentFadeSpeed = 0;
    }
}
