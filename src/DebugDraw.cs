using UnityEngine;

namespace VectorDraw
{
    /// <summary>
    /// Debug lines drawn while the game runs, for this frame.
    /// </summary>
    public static class DebugDraw
    {
        public static void Arrow(Vector3 from, Vector3 to, Color color)
        {
            GizmoDraw.ArrowLines(from, to, (a, b) => Debug.DrawLine(a, b, color));
        }

        public static void SimplePath(Vector3[] path, Color color)
        {
            for (int i = 1; i < path.Length; i++)
            {
                Debug.DrawLine(path[i - 1], path[i], color);
            }
        }
    }
}
