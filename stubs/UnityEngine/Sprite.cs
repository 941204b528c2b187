// Stand-in for the Unity engine: a picture; the art is blank.
namespace UnityEngine;

public class Sprite : Object
{
}
