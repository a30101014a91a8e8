// Stand-in for UnityEngine.Resources: loads an AudioClip for a file under Assets/Resources.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Resources
{
    // path has no extension, as in Unity; null when no such file exists.
    public static Object Load(string path)
    {
        string folder = Path.Combine("Assets", "Resources", Path.GetDirectoryName(path) ?? "");
        string name = Path.GetFileName(path);
        if (!Directory.Exists(folder))
            return null;
        string file = Directory.GetFiles(folder, name + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        return file == null ? null : new AudioClip(name, AudioClip.WavLength(file));
    }

    public static void UnloadUnusedAssets() { }
}
