// Implemented by anything that redraws itself when LanguageManager reports a new active language.
public interface ILanguageEventHandler
{
    void OnLanguageUpdated(LanguageType _language);
}
