using UnityEngine;

public static class MathExtensions
{
	/// <summary>
	/// True only when the difference is strictly inside plus or minus threshold, e.g. 0.005 vs 0 at
	/// 0.01.
	/// </summary>
	public static bool AlmostEquals(this float a, float b, float threshold = .01f)
	{
		return a - b < threshold && a - b > -threshold;
	}

	public static bool AlmostNotEquals(this float a, float b, float threshold = .01f)
	{
		return !AlmostEquals(a, b, threshold);
	}
}
