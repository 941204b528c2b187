// Stand-in for the Unity engine: Quit only tells the host, which ends.
namespace UnityEngine;

public static class Application
{
    /// <summary>Read by the host.</summary>
    public static bool quitRequested;

    public static void Quit() => quitRequested = true;
}
