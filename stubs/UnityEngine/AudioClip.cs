// Stand-in for UnityEngine.AudioClip: a named clip with a length in seconds; no samples are kept.
using System;
using System.IO;
using System.Text;

namespace UnityEngine;

public sealed class AudioClip : Object
{
    internal AudioClip(string name, float length)
    {
        this.name = name;
        this.length = length;
    }

    public float length { get; private set; }

    // The length of a WAV file from its header; 0 for any other file.
    internal static float WavLength(string path)
    {
        byte[] data = File.ReadAllBytes(path);
        if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
            return 0f;
        int byteRate = 0;
        for (int at = 12; at + 8 <= data.Length;)
        {
            string id = Encoding.ASCII.GetString(data, at, 4);
            int size = BitConverter.ToInt32(data, at + 4);
            if (id == "fmt " && at + 16 <= data.Length)
                byteRate = BitConverter.ToInt32(data, at + 16);
            if (id == "data")
                return byteRate > 0 ? (float)size / byteRate : 0f;
            at += 8 + size + (size & 1);
        }
        return 0f;
    }
}
