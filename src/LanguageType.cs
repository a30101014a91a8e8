// The languages the game is translated into; the value indexes each key's strings in LanguageDictionary.
public enum LanguageType
{
    English = 0,
    French = 1
}
