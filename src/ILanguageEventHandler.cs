/// <summary>
/// Implemented by anything that redraws itself when LanguageManager reports a new active language.
/// </summary>
public interface ILanguageEventHandler
{
    void OnLanguageUpdated(LanguageType _language);
}
