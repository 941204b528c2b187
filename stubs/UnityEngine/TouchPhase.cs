// Stand-in for the Unity engine: what a finger on the screen is doing.
namespace UnityEngine;

public enum TouchPhase
{
    Began,
    Moved,
    Stationary,
    Ended,
    Canceled
}
