/*
 * Loads the language dictionary from a TextAsset and serves translations for the active language,
 * notifying registered handlers whenever GameSettings changes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour
{
    public TextAsset languageDictionaryFile;

    private List<ILanguageEventHandler> languageEventHandlers;
    private LanguageDictionary dictionary;

    private bool isInitialized = false;

	// UNITY FUNCTIONS
	private void Start ()
    {
        Initialize();
	}

    /// <summary>
    /// Runs only once, so other objects may call AddLanguageEventHandler or GetTranslation before
    /// this component's Start runs.
    /// </summary>
    private void Initialize()
    {
        if (!isInitialized)
        {
            if (languageEventHandlers == null)
                languageEventHandlers = new List<ILanguageEventHandler>();

            dictionary = new LanguageDictionary(languageDictionaryFile);

            isInitialized = true;
        }
    }

	private void Update () {
	
	}

    #region handler management
    public void AddLanguageEventHandler(ILanguageEventHandler _handler)
    {
        Initialize();

        languageEventHandlers.Add(_handler);
        // New handlers get the current language at once, so they need not wait for the next
        // change.
        _handler.OnLanguageUpdated(GameSettings.Instance.ActiveLanguage);
    }

    public void RemoveLanguageEventHandler(ILanguageEventHandler _handler)
    {
        if (languageEventHandlers != null)
            languageEventHandlers.Remove(_handler);
    }

    public void DispatchLanguageUpdatedEvent()
    {
        if(languageEventHandlers != null)
        {
            // Handlers are called by index in registration order.
            for(int i = 0; i < languageEventHandlers.Count; ++i)
            {
                languageEventHandlers[i].OnLanguageUpdated(GameSettings.Instance.ActiveLanguage);
            }
        }
    }
    #endregion

    public string GetTranslation(string _key)
    {
        Initialize();
        // Key lookup happens in LanguageDictionary against whatever language GameSettings holds at
        // call time.
        return dictionary.GetTranslation(_key, GameSettings.Instance.ActiveLanguage);
    }
}
