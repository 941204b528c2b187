// Stand-in for the Unity engine: a key of an AnimationCurve, with flat tangents.
namespace UnityEngine;

public struct Keyframe
{
    public float time;
    public float value;

    public Keyframe(float time, float value)
    {
        this.time = time;
        this.value = value;
    }
}
