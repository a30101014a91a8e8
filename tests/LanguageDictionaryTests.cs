// LanguageDictionary: padding to two languages, the first key winning, entries without strings left out.
using System.Text;
using UnityEngine;
using Xunit;

public class LanguageDictionaryTests
{
    [Fact]
    public void EntriesArePaddedAndTheFirstKeyWins()
    {
        // Key a appears twice and b carries three strings, so one input covers duplicates, padding
        // and trimming together.
        string xml = "<LanguageData><Translations>"
            + "<Translation><key>a</key><languageStrings><string>one</string></languageStrings></Translation>"
            + "<Translation><key>a</key><languageStrings><string>two</string><string>deux</string></languageStrings></Translation>"
            + "<Translation><key>b</key><languageStrings><string>x</string><string>y</string><string>z</string></languageStrings></Translation>"
            + "<Translation><key>c</key></Translation>"
            + "</Translations></LanguageData>";
        LanguageDictionary dictionary = new LanguageDictionary(new TextAsset(Encoding.UTF8.GetBytes(xml)));
        Assert.Equal("one", dictionary.GetTranslation("a", LanguageType.English));
        // The first a entry has only one string, so French expects the empty padding, not "deux"
        // from the later duplicate.
        Assert.Equal("", dictionary.GetTranslation("a", LanguageType.French));
        // The third string z is expected to be dropped, leaving exactly two languages.
        Assert.Equal(new[] { "x", "y" }, dictionary.translations["b"]);
        Assert.False(dictionary.HasEntry("c"));
        // An empty key is expected to give null rather than an empty string.
        Assert.Null(dictionary.GetTranslation("", LanguageType.English));
    }
}
