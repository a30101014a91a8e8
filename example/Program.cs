// The start: loads the game's first scene as the player would, then runs the typed commands from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Save data goes to GAME_SAVE_DIR, so a run can start fresh.
        string saveDir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        if (string.IsNullOrEmpty(saveDir))
            saveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "swarm-example");
        Directory.CreateDirectory(saveDir);
        Application.persistentDataPath = saveDir;

        // The device's screen (GAME_SCREEN=WIDTHxHEIGHT) and the social switch (GAME_DISABLE_SOCIAL=1).
        string[] screen = (Environment.GetEnvironmentVariable("GAME_SCREEN") ?? "").Split('x');
        if (screen.Length == 2)
        {
            Screen.width = int.Parse(screen[0]);
            Screen.height = int.Parse(screen[1]);
        }
        GameScenes.DisableSocial = Environment.GetEnvironmentVariable("GAME_DISABLE_SOCIAL") == "1";

        GameScenes.Register();
        Engine.LoadFirstScene();

        CommandRunner runner = new CommandRunner(Console.Out);
        bool echo = Console.IsInputRedirected;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Piped commands are echoed so the output reads as a session.
            if (echo && line.Trim().Length > 0)
                Console.WriteLine("> " + line.Trim());
            runner.Execute(line);
        }
        Engine.Quit();
    }
}
