// Stand-in for UnityEngine.TextAsset: a text file's contents as bytes.
namespace UnityEngine;

public class TextAsset : Object
{
    readonly byte[] data;

    public TextAsset(byte[] bytes) { data = (byte[])bytes.Clone(); }

    public byte[] bytes { get { return (byte[])data.Clone(); } }
}
