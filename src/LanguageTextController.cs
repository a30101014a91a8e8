/*
 * Keeps a UI Text label in the current language. The controller registers with LanguageManager in
 * Start and unregisters when destroyed. On each language update it sets the label to the
 * translation of translationKey.
 */
using UnityEngine;

public class LanguageTextController : MonoBehaviour, ILanguageEventHandler
{
    //a class that is attached to text/image objects
    public UnityEngine.UI.Text targetLabel;
    public string translationKey;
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

    public void OnLanguageUpdated(LanguageType _language)
    {
        string translation = languageManager.GetTranslation(translationKey);
        // A null lookup leaves the label's old text in place. The error message quotes that old
        // text, not the key.
        if (translation == null)
        {
            Debug.LogError("Missing translation for string: " + targetLabel.text + " in " + _language.ToString());
        }
        else
        {
            targetLabel.text = translation;
        }
    }
}
