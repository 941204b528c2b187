// Stand-in for the Unity engine: the base of the game's scripts, which get the engine's messages (see Engine).
namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal bool started;
}
