// Stand-in for the Unity engine: a material with no shader; it keeps its texture offsets by name.
using System.Collections.Generic;

namespace UnityEngine;

public class Material : Object
{
    readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

    public Material(string name)
    {
        this.name = name;
    }

    public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var offset) ? offset : Vector2.zero;

    public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
}
