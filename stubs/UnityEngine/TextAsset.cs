// Stand-in for UnityEngine.TextAsset: a text file's contents as bytes and as text.
using System.IO;
using System.Text;

namespace UnityEngine;

public class TextAsset : Object
{
    readonly byte[] data;

    public TextAsset(byte[] bytes) { data = (byte[])bytes.Clone(); }

    public byte[] bytes { get { return (byte[])data.Clone(); } }

    public string text
    {
        get
        {
            using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                return reader.ReadToEnd();
        }
    }
}
