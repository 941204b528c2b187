// Stand-in for the Unity engine: rays, spheres and trigger entry on the world-aligned boxes of colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    static Collider[] Colliders() => Engine.Live<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        var nearest = maxDistance;
        foreach (var collider in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
        {
            collider.GetBounds(out var min, out var max);
            // With enter starting at 0, a ray that starts inside a box hits it at its origin;
            // Unity skips colliders that hold the ray's origin.
            float enter = 0, exit = nearest;
            if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref enter, ref exit)
                && Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref enter, ref exit)
                && Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref enter, ref exit) && enter < nearest)
            {
                nearest = enter;
                hitInfo.point = ray.origin + ray.direction * enter;
            }
        }
        return nearest < maxDistance;
    }

    static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
    {
        if (MathF.Abs(direction) < 1e-8f)
            return min <= origin && origin <= max;
        var a = (min - origin) / direction;
        var b = (max - origin) / direction;
        enter = MathF.Max(enter, MathF.Min(a, b));
        exit = MathF.Min(exit, MathF.Max(a, b));
        return enter <= exit;
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
    {
        c.GetBounds(out var min, out var max);
        var closest = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
        return (closest - position).magnitude <= radius;
    }).ToArray();

    /// <summary>Tells both objects OnTriggerEnter when a pair with a trigger starts to overlap.</summary>
    internal static void Simulate()
    {
        var colliders = Colliders();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Length; i++)
            for (int j = i + 1; j < colliders.Length; j++)
            {
                var a = colliders[i];
                var b = colliders[j];
                // No Rigidbody is needed here, unlike Unity, which sends trigger messages only
                // when one of the pair has one.
                if ((a.isTrigger || b.isTrigger) && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                    Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                }
            }
        touching = now;
    }

    static bool Overlap(Collider a, Collider b)
    {
        a.GetBounds(out var minA, out var maxA);
        b.GetBounds(out var minB, out var maxB);
        return minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y && minA.z < maxB.z && minB.z < maxA.z;
    }
}
