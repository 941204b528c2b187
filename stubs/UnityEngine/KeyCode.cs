// Stand-in for the Unity engine: the keys the game and the host name; Mouse0 is the left button.
namespace UnityEngine;

public enum KeyCode
{
    None,
    Space,
    Escape,
    Mouse0
}
