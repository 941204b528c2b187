// Stand-in for the Unity engine: messages go to standard error; debug lines are kept for the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Debug
{
    /// <summary>The lines drawn in this frame, for the host to read.</summary>
    public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

    public static void Log(object message) => Console.Error.WriteLine(message);

    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

    public static void DrawLine(Vector3 start, Vector3 end, Color color) => lines.Add((start, end, color));
}
