// LanguageDictionary: padding to two languages, the first key winning, and AddEntry then SaveDictionary.
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class LanguageDictionaryTests
{
    [Fact]
    public void EntriesArePaddedTheFirstKeyWinsAndAddedKeysAreSaved()
    {
        string xml = "<LanguageData><Translations>"
            + "<Translation><key>a</key><languageStrings><string>one</string></languageStrings></Translation>"
            + "<Translation><key>a</key><languageStrings><string>two</string><string>deux</string></languageStrings></Translation>"
            + "<Translation><key>b</key><languageStrings><string>x</string><string>y</string><string>z</string></languageStrings></Translation>"
            + "<Translation><key>c</key></Translation>"
            + "</Translations></LanguageData>";
        LanguageDictionary dictionary = new LanguageDictionary(new TextAsset(Encoding.UTF8.GetBytes(xml)));
        Assert.Equal("one", dictionary.GetTranslation("a", LanguageType.English));
        Assert.Equal("", dictionary.GetTranslation("a", LanguageType.French));
        Assert.Equal(new[] { "x", "y" }, dictionary.translations["b"]);
        Assert.False(dictionary.HasEntry("c"));
        Assert.Null(dictionary.GetTranslation("", LanguageType.English));

        string shipped = File.ReadAllText(LanguageXMLLoader.FILE_PATH);
        try
        {
            LanguageDictionary file = new LanguageDictionary();
            file.AddEntry("newKey", "New text");
            file.AddEntry("tutorial", "Changed");
            file.SaveDictionary();
            LanguageDictionary reread = new LanguageDictionary();
            Assert.Equal("New text", reread.GetTranslation("newKey", LanguageType.English));
            Assert.Equal("NO TRANSLATION", reread.GetTranslation("newKey", LanguageType.French));
            Assert.Equal(file.GetTranslation("tutorial", LanguageType.French), reread.GetTranslation("tutorial", LanguageType.French));
            Assert.NotEqual("Changed", reread.GetTranslation("tutorial", LanguageType.English));
        }
        finally
        {
            File.WriteAllText(LanguageXMLLoader.FILE_PATH, shipped);
        }
    }
}
