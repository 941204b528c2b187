using UnityEngine;

public static class Convenience
{
    /// <summary>
    /// Shows or hides every MeshRenderer on the transform and below it.
    /// </summary>
    public static void AllMeshRenderer(Transform transform, bool enabled)
    {
        foreach (var meshRenderer in transform.GetComponentsInChildren<MeshRenderer>())
        {
            meshRenderer.enabled = enabled;
        }
    }
}
