/*
 * Loads and saves the translation table as XML. LanguageXMLLoader is the XmlSerializer shape: a
 * LanguageData root, a revision attribute and a Translations list of key-plus-strings items.
 * LanguageDictionary gets bytes from a TextAsset or from the file at FILE_PATH. It deserializes
 * them and builds a key-to-strings dictionary, sizing each string array to exactly two. A
 * LanguageType value cast to int indexes that array. SaveDictionary reverses the flow through
 * Populate and writes the file back.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Translation
{
    public string key;
    public string[] languageStrings;
}

[System.Xml.Serialization.XmlRoot("LanguageData")]
public class LanguageXMLLoader
{
    [System.Xml.Serialization.XmlArray("Translations")]
    [System.Xml.Serialization.XmlArrayItem("Translation")]
    public Translation[] translations;

    [System.Xml.Serialization.XmlAttribute()]
    public int revision;

    [System.Xml.Serialization.XmlIgnore()]
    public const string FILE_PATH = "Assets/Text/Translations.xml";

    public LanguageXMLLoader()
    {
        // The default instance holds one empty entry. Populate replaces the whole array.
        translations = new Translation[1];
        translations[0] = new Translation();
    }

    public void Populate(Dictionary<string, string[]> _source)
    {
        List<Translation> temp = new List<Translation>();
        Translation newTrans = null;
        foreach (KeyValuePair<string, string[]> str in _source)
        {
            newTrans = new Translation();
            newTrans.key = str.Key;
            newTrans.languageStrings = str.Value;
            temp.Add(newTrans);
        }

        // Entry order follows the dictionary's enumeration order.
        translations = temp.ToArray();
    }

    public static LanguageXMLLoader Load(byte[] _fileData)
    {
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(LanguageXMLLoader));
        // Uses an "as" cast, so a root of another type yields null rather than throwing.
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(_fileData))
            return serializer.Deserialize(stream) as LanguageXMLLoader;
    }
}

public class LanguageDictionary
{
    public Dictionary<string, string[]> translations;

    private TextAsset fileData;

    /// <summary>
    /// Loads the shipped translation file at LanguageXMLLoader.FILE_PATH.
    /// </summary>
    public LanguageDictionary()
    {
        // Reads synchronously, and the path is resolved against the process working directory.
        fileData = new TextAsset(System.IO.File.ReadAllBytes(LanguageXMLLoader.FILE_PATH));
        LoadDictionary();
    }

    public LanguageDictionary(TextAsset _fileData)
    {
        fileData = _fileData;
        LoadDictionary();
    }

    private void LoadDictionary()
    {
        LanguageXMLLoader versionedDict = null;

        versionedDict = LanguageXMLLoader.Load(fileData.bytes);

        translations = new Dictionary<string, string[]>();

        for (int i = 0; i < versionedDict.translations.Length; ++i)
        {
            string[] langStrings = versionedDict.translations[i].languageStrings;
            // Entries with no language strings are dropped entirely.
            if (langStrings != null)
            {
                // Pads or truncates to two slots. ["Hello"] becomes ["Hello", ""]; a three-string
                // entry keeps only its first two.
                if (langStrings.Length != 2)
                {
                    string[] tempLangStrings = langStrings;
                    langStrings = new string[2];
                    for (int j = 0; j < langStrings.Length; ++j)
                    {
                        if (j < tempLangStrings.Length)
                        {
                            langStrings[j] = tempLangStrings[j];
                        }
                        else
                        {
                            langStrings[j] = string.Empty;
                        }
                    }
                }

                // When a key appears twice, the first occurrence wins.
                if (!translations.ContainsKey(versionedDict.translations[i].key))
                {
                    translations.Add(versionedDict.translations[i].key, langStrings);
                }
            }
        }
    }

    public void SaveDictionary()
    {
        // Writes every translation back to FILE_PATH as indented XML.
        LanguageXMLLoader versionedDict = new LanguageXMLLoader();
        versionedDict.Populate(translations);
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(LanguageXMLLoader));
        System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings { Indent = true };
        // Overwrites any existing file at that path.
        using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(LanguageXMLLoader.FILE_PATH, settings))
            serializer.Serialize(writer, versionedDict);
    }

    public string GetTranslation(string _key, LanguageType _language)
    {
        string translation = null;
        string[] langStrings = null;
        // A null, empty or unknown key returns null, which callers treat as missing. The language
        // index must be 0 or 1, since every stored array has two slots.
        if (_key != null && _key.Length > 0 && translations.TryGetValue(_key, out langStrings))
        {
            translation = langStrings[(int)_language];
        }

        return translation;
    }

    public bool HasEntry(string _key)
    {
        return translations.ContainsKey(_key);
    }

    public void AddEntry(string _key, string _englishText)
    {
        // English goes in slot 0 and the other slot gets a placeholder. An existing key is left
        // unchanged.
        string[] newStrings = new string[2];
        newStrings[0] = _englishText;
        for (int i = 1; i < newStrings.Length; ++i)
        {
            newStrings[i] = "NO TRANSLATION";
        }

        if (!translations.ContainsKey(_key))
        {
            translations.Add(_key, newStrings);
        }
    }
}
