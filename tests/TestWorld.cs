// Shared test set-up: a fresh world and save folder, the example's scenes, and loads made as the player makes them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestWorld
{
    // Every log line of the current test.
    public static StringWriter Log;

    // A new engine world with an empty save folder, the default screen and a fixed random sequence.
    public static void Fresh()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Screen.width = 1920;
        Screen.height = 1080;
        GameScenes.DisableSocial = false;
        UnityEngine.Random.InitState(1);
        Log = new StringWriter();
        Console.SetOut(Log);
    }

    // Reads the save file again, as the next launch would.
    public static void ReloadPrefs()
    {
        string folder = Application.persistentDataPath;
        Application.persistentDataPath = folder + "-elsewhere";
        SecurePlayerPrefs.HasKey("");
        Application.persistentDataPath = folder;
    }

    // Launches the game: the menu scene and the level behind it.
    public static void Launch()
    {
        Fresh();
        GameScenes.Register();
        Engine.LoadFirstScene();
        Engine.RunFrames(1);
    }

    // Loads a build scene through the loading screen: LoadLevel, then the animation's end event.
    public static void Load(int buildIndex)
    {
        Find<LevelManager>("CanvasLevelSelect").LoadLevel(buildIndex);
        Find<LoadLevelAfterAnimation>("HoneycombANI").SetLoadLevel();
        Engine.RunFrames(1);
    }

    // Launches and plays a level from its first frame: the tap that starts the game included.
    public static GameManager Play(int buildIndex)
    {
        Launch();
        Load(buildIndex);
        GameManager gameManager = Find<GameManager>("GameManager");
        gameManager.StartGame();
        return gameManager;
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
