// Stand-in for the Unity engine: position, rotation and scale of a GameObject, relative to its parent.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    Transform mParent;
    internal readonly List<Transform> children = new List<Transform>();
    /// <summary>
    /// Internal here, where Unity's localPosition is a public property.
    /// </summary>
    internal Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    internal Transform()
    {
    }

    /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
    public Transform parent { get => mParent; set => SetParent(value, true); }
    internal Transform root => mParent is null ? this : mParent.root;
    internal Vector3 lossyScale => mParent is null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);

    public Vector3 position
    {
        get => mParent is null ? localPosition : mParent.TransformPoint(localPosition);
        set => localPosition = mParent is null ? value : mParent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => mParent is null ? localRotation : mParent.rotation * localRotation;
        set => localRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value;
    }

    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    /// <summary>
    /// Internal here, where Unity's SetParent is public; the parent setter calls it and keeps world
    /// values.
    /// </summary>
    internal void SetParent(Transform parent, bool worldPositionStays)
    {
        var position = this.position;
        var rotation = this.rotation;
        var scale = lossyScale;
        mParent?.children.Remove(this);
        mParent = parent;
        parent?.children.Add(this);
        if (worldPositionStays)
        {
            this.position = position;
            this.rotation = rotation;
            localScale = parent is null ? scale : Vector3.Scale(scale, Inverse(parent.lossyScale));
        }
    }

    internal Vector3 TransformPoint(Vector3 point)
    {
        var local = localPosition + localRotation * Vector3.Scale(localScale, point);
        return mParent is null ? local : mParent.TransformPoint(local);
    }

    public Vector3 InverseTransformPoint(Vector3 position)
    {
        var local = mParent is null ? position : mParent.InverseTransformPoint(position);
        return Vector3.Scale(Quaternion.Inverse(localRotation) * (local - localPosition), Inverse(localScale));
    }

    static Vector3 Inverse(Vector3 scale) => new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z);
}
