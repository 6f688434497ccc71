// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement).
using System;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

// buildList: the scenes in the build, as the host's builders.
public static class SceneManager
{
    public static Action[] buildList;
    static int _active;

    public static Scene GetActiveScene() => new Scene { buildIndex = _active };

    public static void LoadScene(int sceneBuildIndex)
    {
        _active = sceneBuildIndex;
        Engine.Load(buildList[sceneBuildIndex]);
    }
}
