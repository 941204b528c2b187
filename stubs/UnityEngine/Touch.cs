// Stand-in for the Unity engine: one finger on the screen, in pixels.
namespace UnityEngine;

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}
