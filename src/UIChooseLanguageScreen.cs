// The first-run language picker on the ChooseLanguageScreen object; each button passes its LanguageType value.
using UnityEngine;

public class UIChooseLanguageScreen : MonoBehaviour
{
    /// <summary>
    /// Stores the language and marks it chosen, which lets LevelManager start the tutorial.
    /// </summary>
    public void ChooseLanguage(int language)
    {
        GameSettings.Instance.ActiveLanguage = (LanguageType)language;
        SecurePlayerPrefs.SetInt("SetLanguage", 1);
        SecurePlayerPrefs.Save();
    }
}
