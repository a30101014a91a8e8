/*
 * Deserializes a FactData XML document from raw bytes into an array of fact entries plus a
 * revision attribute.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;

[XmlRoot("FactData")]
public class FactsXMLLoader
{
    [XmlIgnore]
    public const string FILE_PATH = "Assets/Text/Facts.xml";

    //Fields
    [XmlAttribute]
    public int revision;

    [XmlArray("Facts"), XmlArrayItem("Fact")]
    public FactsData[] data;


    //Constructors            
    public FactsXMLLoader()
    {
        // A new instance starts with one empty entry until deserialized Fact elements are read
        // into it.
        data = new FactsData[1];
        data[0] = new FactsData();
    }

    #region static functions
    public static FactsXMLLoader Load(byte[] _fileData)
    {
        var serializer = new XmlSerializer(typeof(FactsXMLLoader));
        using (var stream = new MemoryStream(_fileData))
        {
            var reader = new XmlTextReader(stream);
            // With a null resolver, external references such as DTDs are not fetched while
            // reading.
            reader.XmlResolver = null;
            return serializer.Deserialize(reader) as FactsXMLLoader;
        }
    }
    #endregion
}
