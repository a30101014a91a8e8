using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs kept in the encrypted save file: one "key=type:value" line each, key and text
/// escaped. Values live in memory, read once per persistentDataPath and written only by Save. A
/// missing key, or one stored as another type, reads 0, 0f or "".
/// </summary>
public static class SecurePlayerPrefs
{
    private static Dictionary<string, string> values;
    private static string loadedPath;

    private static Dictionary<string, string> Values
    {
        get
        {
            // The cache belongs to the folder it was read from; a new folder is read afresh.
            if (values == null || loadedPath != Application.persistentDataPath)
                Load();
            return values;
        }
    }

    private static void Load()
    {
        loadedPath = Application.persistentDataPath;
        values = new Dictionary<string, string>();

        // LoadFile falls back to the backup, and gives "" when neither can be read.
        string data = new EncryptedFileWriter().LoadFile();
        foreach (string line in data.Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split > 0)
                values[Uri.UnescapeDataString(line.Substring(0, split))] = line.Substring(split + 1);
        }
    }

    private static string Get(string _key, char _type)
    {
        string value;
        if (Values.TryGetValue(_key, out value) && value.Length > 1 && value[0] == _type && value[1] == ':')
            return value.Substring(2);
        return null;
    }

    public static bool HasKey(string _key)
    {
        return Values.ContainsKey(_key);
    }

    public static int GetInt(string _key)
    {
        int result;
        return int.TryParse(Get(_key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
    }

    public static float GetFloat(string _key)
    {
        float result;
        return float.TryParse(Get(_key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
    }

    public static string GetString(string _key)
    {
        string value = Get(_key, 's');
        return value == null ? "" : Uri.UnescapeDataString(value);
    }

    public static void SetInt(string _key, int _value)
    {
        Values[_key] = "i:" + _value.ToString(CultureInfo.InvariantCulture);
    }

    public static void Save()
    {
        StringBuilder data = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in Values)
            data.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(pair.Value).Append('\n');
        new EncryptedFileWriter().SaveFile(data.ToString());
    }
}
