// Stand-in for the Unity engine: the host gives one builder a build index; LoadScene builds it at the end
// of the frame, after the old scene's objects are destroyed.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    static Action[] scenes = new Action[0];
    static int pending = -1;

    /// <summary>Host: told the build index of each scene loaded.</summary>
    public static event Action<int> sceneLoaded;

    public static int sceneCountInBuildSettings => scenes.Length;

    /// <summary>Host: the builders of the scenes, in build order.</summary>
    public static void SetBuildScenes(params Action[] builders) => scenes = builders;

    public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

    internal static void LoadPending()
    {
        var index = pending;
        pending = -1;
        if (index < 0)
            return;
        if (index >= scenes.Length)
        {
            Debug.LogError("Scene with build index " + index + " could not be loaded");
            return;
        }
        Engine.Load(scenes[index]);
        sceneLoaded?.Invoke(index);
    }
}
