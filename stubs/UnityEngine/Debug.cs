// Stand-in for UnityEngine.Debug: each log call writes one line to standard output.
using System;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) { Console.Out.WriteLine(message); }
    public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
}
