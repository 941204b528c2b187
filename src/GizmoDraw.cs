using System;
using UnityEngine;

namespace VectorDraw
{
    /// <summary>
    /// Editor drawing with Gizmos lines, for use in OnDrawGizmos.
    /// </summary>
    public static class GizmoDraw
    {
        const int CIRCLE_SEGMENTS = 32;

        /// <summary>
        /// A line with a head at its end: two strokes back a fifth of the length, half as wide.
        /// </summary>
        public static void Arrow(Vector3 from, Vector3 to, Color color)
        {
            Gizmos.color = color;
            ArrowLines(from, to, Gizmos.DrawLine);
        }

        /// <summary>
        /// The head lies in the ground plane, or, for an arrow along up, in the plane of up and right.
        /// </summary>
        internal static void ArrowLines(Vector3 from, Vector3 to, Action<Vector3, Vector3> drawLine)
        {
            var back = (from - to) * .2f;
            var side = Vector3.Cross(back, Vector3.up);
            if (side.magnitude < 1e-5f)
                side = Vector3.Cross(back, Vector3.right);
            side = side.normalized * back.magnitude * .5f;

            drawLine(from, to);
            drawLine(to, to + back + side);
            drawLine(to, to + back - side);
        }

        public static void ArrowPath(Vector3[] path, Color color)
        {
            for (int i = 1; i < path.Length; i++)
            {
                Arrow(path[i - 1], path[i], color);
            }
        }

        /// <summary>
        /// A circle of the radius around center, in the plane that normal stands upright on.
        /// </summary>
        public static void Circle(Vector3 center, float radius, Vector3 normal, Color color)
        {
            Gizmos.color = color;
            var axisA = Vector3.Cross(normal, Mathf.Abs(normal.normalized.y) < .9f ? Vector3.up : Vector3.right).normalized * radius;
            var axisB = Vector3.Cross(normal.normalized, axisA);

            var previous = center + axisA;
            for (int i = 1; i <= CIRCLE_SEGMENTS; i++)
            {
                var angle = 2 * Mathf.PI * i / CIRCLE_SEGMENTS;
                var point = center + axisA * Mathf.Cos(angle) + axisB * Mathf.Sin(angle);
                Gizmos.DrawLine(previous, point);
                previous = point;
            }
        }

        /// <summary>
        /// A grid of xCount by yCount cells from origin along the two axes.
        /// </summary>
        public static void Grid(Vector3 origin, Vector3 xAxis, Vector3 yAxis, int xCount, int yCount, Color color)
        {
            Grid(origin, origin + xAxis, origin + yAxis, origin + xAxis + yAxis, xCount, yCount, color);
        }

        /// <summary>
        /// A grid of xCount by yCount cells over the four corners: xA to xB is the first row's edge, yA to
        /// yB the last one's.
        /// </summary>
        public static void Grid(Vector3 xA, Vector3 xB, Vector3 yA, Vector3 yB, int xCount, int yCount, Color color)
        {
            Gizmos.color = color;
            for (int i = 0; i <= xCount; i++)
            {
                Gizmos.DrawLine(Vector3.Lerp(xA, xB, (float)i / xCount), Vector3.Lerp(yA, yB, (float)i / xCount));
            }
            for (int i = 0; i <= yCount; i++)
            {
                Gizmos.DrawLine(Vector3.Lerp(xA, yA, (float)i / yCount), Vector3.Lerp(xB, yB, (float)i / yCount));
            }
        }
    }
}
