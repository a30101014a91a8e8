// Stand-in for UnityEngine.SceneManagement.Scene: a handle to a loaded (or loading) build scene.
namespace UnityEngine.SceneManagement;

internal sealed class SceneData
{
    public readonly int buildIndex;
    public readonly string name;
    public bool loaded;

    public SceneData(int buildIndex, string name)
    {
        this.buildIndex = buildIndex;
        this.name = name;
    }
}

public struct Scene
{
    internal SceneData data;

    public string name { get { return data.name; } }
    public int buildIndex { get { return data.buildIndex; } }
}
