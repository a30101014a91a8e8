// Stand-in for UnityEngine.SceneManagement.SceneManager: scene loads, which the engine applies at the end of the frame.
using System;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single = 0, Additive = 1 }

public static class SceneManager
{
    public static int sceneCountInBuildSettings { get { return Engine.registry.Count; } }

    // In load order; an additive scene asked for this frame is already listed, not yet loaded.
    public static Scene GetSceneAt(int index)
    {
        if (index < 0 || index >= Engine.scenes.Count)
            throw new ArgumentException("Index out of bounds");
        return new Scene { data = Engine.scenes[index] };
    }

    public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }

    public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.QueueLoad(sceneBuildIndex, mode); }
}
