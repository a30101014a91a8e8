using UnityEngine;

public class LanguageScriptController : MonoBehaviour
{
    //See LanguageController for info on setting up languages
    public string[] translationKeys;

    private LanguageManager languageManager;

    // Use this for initialization
    private void Start()
    {
        languageManager = FindObjectOfType<LanguageManager>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Only keys listed in translationKeys are looked up; any other, or a listed key missing from the
    /// translations, returns the placeholder.
    /// </summary>
    public string GetText(string _keyName)
    {
        if (languageManager == null)
        {
            languageManager = FindObjectOfType<LanguageManager>();
        }

        string text = "NO TRANSLATION";

        for (int i = 0; i < translationKeys.Length; ++i)
        {
            if (translationKeys[i] == _keyName)
            {
                text = languageManager.GetTranslation(translationKeys[i]) ?? text;
                break;
            }
        }

        return text;
    }

    public string GetTextFormatted(string _keyName, string[] _args)
    {
        string str = GetText(_keyName);

        // Each argument replaces the next remaining %f in order; arguments beyond the placeholders
        // are ignored.
        for (int i = 0; i < _args.Length; ++i)
        {
            if (str.Contains("%f"))
            {
                int subPos = str.IndexOf("%f");
                str = str.Substring(0, subPos) + _args[i] + str.Substring(subPos + 2);
            }
        }

        return str;
    }
}
