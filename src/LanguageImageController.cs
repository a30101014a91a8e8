/*
 * Shows the sprite for the current language in a UI Image. The controller registers with
 * LanguageManager in Start and unregisters in OnDestroy. On each language update it picks the
 * sprite whose index matches the language value.
 */
using UnityEngine;

public class LanguageImageController : MonoBehaviour, ILanguageEventHandler
{
    public UnityEngine.UI.Image targetImage;
    public Sprite[] languageSprites;
    private LanguageManager languageManager;

    // Use this for initialization
    private void Start()
    {
        languageManager = FindObjectOfType<LanguageManager>();
        languageManager.AddLanguageEventHandler(this);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnDestroy()
    {
        if (languageManager != null)
        {
            languageManager.RemoveLanguageEventHandler(this);
        }
    }

    public void OnLanguageUpdated(LanguageType _newLang)
    {
        // languageSprites must be ordered by LanguageType value, with one entry for each value
        // that can be sent.
        targetImage.sprite = languageSprites[(int)_newLang];
    }
}
