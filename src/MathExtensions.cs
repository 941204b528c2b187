/*
 * Float comparison with a tolerance, and the total length of a polyline.
 */
using UnityEngine;

public static class MathExtensions
{
	public static bool AlmostEquals(this float a, float b, float threshold = .01f)
	{
		// Strictly inside the band: with threshold 0.01, a difference of exactly 0.01 is not
		// almost equal.
		return a - b < threshold && a - b > -threshold;
	}

	public static bool AlmostNotEquals(this float a, float b, float threshold = .01f)
	{
		return !AlmostEquals(a, b, threshold);
	}

	/// <summary>
	/// The summed length of the path's segments, e.g. (0,0,0), (3,0,0), (3,0,4) gives 7.
	/// </summary>
	public static float GetLength(this Vector3[] path)
	{
		var length = 0f;
		for (int i = 1; i < path.Length; i++)
		{
			length += Vector3.Distance(path[i - 1], path[i]);
		}
		return length;
	}
}
