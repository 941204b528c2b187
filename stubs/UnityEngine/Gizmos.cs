// Stand-in for the Unity engine: gizmo lines are kept for the host to read (see Engine.DrawGizmos).
using System.Collections.Generic;

namespace UnityEngine;

public static class Gizmos
{
    public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

    public static Color color { get; set; } = Color.white;

    public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
}
