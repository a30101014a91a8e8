/*
 * Holds process-wide settings in one instance created on first Instance access, restoring the
 * saved language from SecurePlayerPrefs and saving every accepted change back to it.
 */
using UnityEngine;

public class GameSettings
{
    private const string LANGUAGE_PREFS_NAME = "active_language";

	private static GameSettings instance;
	public static GameSettings Instance
	{
		get
		{
			if (instance == null)
				instance = new GameSettings();
			return instance;
		}
	}

	private LanguageType activeLanguage;

	protected GameSettings()
	{
        // Without a saved key, the language stays at the enum's default value.
        if (SecurePlayerPrefs.HasKey(LANGUAGE_PREFS_NAME))
            activeLanguage = (LanguageType)SecurePlayerPrefs.GetInt(LANGUAGE_PREFS_NAME);
	}

	#region privates
	private void LoadInt(ref int _value, string _key)
	{
		if (SecurePlayerPrefs.HasKey(_key))
			_value = SecurePlayerPrefs.GetInt(_key);
	}

	private void LoadString(ref string _value, string _key)
	{
		if(SecurePlayerPrefs.HasKey(_key))
			_value = SecurePlayerPrefs.GetString(_key);
	}

	private void LoadFloat(ref float _value, string _key)
	{
		if(SecurePlayerPrefs.HasKey(_key))
			_value = SecurePlayerPrefs.GetFloat(_key);
	}
	#endregion

    public LanguageType ActiveLanguage
    {
        get { return activeLanguage; }
        set
        {
            bool hasChanged = activeLanguage != value;
            // Only values below 2 are accepted; a value such as 2 is ignored silently.
            bool isValidValue = (int)value < 2;

            if(hasChanged && isValidValue)
            {
                activeLanguage = value;
                SecurePlayerPrefs.SetInt(LANGUAGE_PREFS_NAME, (int)activeLanguage);
                SecurePlayerPrefs.Save();

                // Needs a LanguageManager in the loaded scene, which then pushes the new language
                // to every registered handler.
                Object.FindObjectOfType<LanguageManager>().DispatchLanguageUpdatedEvent();
            }
        }
    }
}
