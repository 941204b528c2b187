// Stand-in for the Unity engine: a curve through its keys with flat tangents, held flat before the first
// key and after the last.
namespace UnityEngine;

public class AnimationCurve
{
    readonly Keyframe[] keys;

    public AnimationCurve(params Keyframe[] keys)
    {
        this.keys = keys;
    }

    public float Evaluate(float time)
    {
        if (time <= keys[0].time)
            return keys[0].value;
        for (int i = 1; i < keys.Length; i++)
        {
            if (time <= keys[i].time)
            {
                var s = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * s * s * (3 - 2 * s);
            }
        }
        return keys[keys.Length - 1].value;
    }
}
