/// <summary>
/// The languages the game is translated into; the value indexes each key's strings in
/// LanguageDictionary.
/// </summary>
public enum LanguageType
{
    English = 0,
    French = 1
}
