// Stand-in for UnityEngine.Application: the frame rate asked for and the folder that keeps save data.
using System;
using System.IO;

namespace UnityEngine;

public static class Application
{
    static string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game-data");

    public static int targetFrameRate { get; set; } = -1;

    // Settable so the example and the tests can point it elsewhere; the folder exists once read, as on a device.
    public static string persistentDataPath
    {
        get
        {
            Directory.CreateDirectory(dataFolder);
            return dataFolder;
        }
        set { dataFolder = value; }
    }
}
