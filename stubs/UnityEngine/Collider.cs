// Stand-in for the Unity engine: a solid or trigger shape (see Physics).
namespace UnityEngine;

public abstract class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;

    /// <summary>The corners of the world-aligned box around the shape.</summary>
    internal abstract void GetBounds(out Vector3 min, out Vector3 max);
}
