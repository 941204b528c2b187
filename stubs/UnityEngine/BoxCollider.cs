// Stand-in for the Unity engine: a box of the given size around the object, scaled and turned with it.
using System;

namespace UnityEngine;

public class BoxCollider : Collider
{
    public Vector3 size = Vector3.one;

    internal override void GetBounds(out Vector3 min, out Vector3 max)
    {
        var half = Vector3.Scale(size, transform.lossyScale) / 2;
        var rotation = transform.rotation;
        var extents = Abs(rotation * new Vector3(half.x, 0, 0)) + Abs(rotation * new Vector3(0, half.y, 0)) + Abs(rotation * new Vector3(0, 0, half.z));
        min = transform.position - extents;
        max = transform.position + extents;
    }

    static Vector3 Abs(Vector3 v) => new Vector3(MathF.Abs(v.x), MathF.Abs(v.y), MathF.Abs(v.z));
}
