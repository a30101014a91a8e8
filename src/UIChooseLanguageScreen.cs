using UnityEngine;

/// <summary>
/// The first-run language picker; each button passes its LanguageType value.
/// </summary>
public class UIChooseLanguageScreen : MonoBehaviour
{
    private void Start()
    {
        // Once a language was chosen the screen stays hidden, yet callable for a later change.
        if (SecurePlayerPrefs.GetInt("SetLanguage") == 1)
            GetComponent<Canvas>().enabled = false;
    }

    /// <summary>
    /// Stores the language and marks it chosen; on the first run this starts the tutorial.
    /// </summary>
    public void ChooseLanguage(int Language)
    {
        GameSettings.Instance.ActiveLanguage = (LanguageType)Language;
        SecurePlayerPrefs.SetInt("SetLanguage", 1);
        SecurePlayerPrefs.Save();
        if (SecurePlayerPrefs.GetInt("LoadTutorial") == 0)
            GameObject.Find("CanvasLevelSelect").GetComponent<LevelManager>().GoToTutorial();
    }
}
