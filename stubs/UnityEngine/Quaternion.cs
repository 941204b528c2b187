// Stand-in for the Unity engine: a rotation. Euler angles turn about z, then x, then y, in degrees.
using System;

namespace UnityEngine;

public struct Quaternion
{
    const float Degrees = 180 / MathF.PI;

    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public Vector3 eulerAngles
    {
        get
        {
            var sinX = Math.Clamp(-2 * (y * z - w * x), -1f, 1f);
            // Turned straight up or down, the turn about y takes all of the turn about z.
            var locked = MathF.Abs(sinX) > 0.9999f;
            var angleY = locked ? MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)) : MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
            var angleZ = locked ? 0 : MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            return new Vector3(Wrap(MathF.Asin(sinX)), Wrap(angleY), Wrap(angleZ));
        }
    }

    static float Wrap(float radians) => (radians * Degrees % 360 + 360) % 360;

    public static Quaternion Euler(Vector3 euler) => Axis(euler.y, Vector3.up) * Axis(euler.x, Vector3.right) * Axis(euler.z, Vector3.forward);

    static Quaternion Axis(float degrees, Vector3 axis)
    {
        var sin = MathF.Sin(degrees / Degrees / 2);
        return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, MathF.Cos(degrees / Degrees / 2));
    }

    /// <summary>Looks along forward with the world's up kept up; a zero direction gives no turn.</summary>
    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = forward.normalized;
        return Euler(new Vector3(-MathF.Asin(Math.Clamp(f.y, -1f, 1f)) * Degrees, MathF.Atan2(f.x, f.z) * Degrees, 0));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var axis = new Vector3(q.x, q.y, q.z);
        var t = 2 * Vector3.Cross(axis, v);
        return v + q.w * t + Vector3.Cross(axis, t);
    }
}
