// Stand-in for the Unity engine: the base of every object the engine keeps. It is false once destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    internal virtual bool IsAlive => !destroyed;

    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.IsAlive;
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => ReferenceEquals(this, other);
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

    /// <summary>Destroyed at the end of the frame, a game object with its children.</summary>
    public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

    public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();

    /// <summary>
    /// Clones a game object with its children and components: each component is a new instance with
    /// the saved fields copied, references inside the clone pointing at the clone. Awake runs at once.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        var source = (GameObject)(Object)original;
        var map = new Dictionary<Object, Object>();
        var copy = Clone(source, map);
        copy.transform.position = source.transform.position;
        copy.transform.rotation = source.transform.rotation;
        foreach (var pair in map)
            if (pair.Key is Component && !(pair.Key is Transform))
                Serializer.CopySaved(pair.Key, pair.Value, map);
        foreach (var clone in map.Values.OfType<Component>().ToArray())
            Engine.Awake(clone);
        return (T)(Object)copy;
    }

    static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
        copy.SetActive(source.activeSelf);
        map[source] = copy;
        map[source.transform] = copy.transform;
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.localRotation = source.transform.localRotation;
        copy.transform.localScale = source.transform.localScale;
        foreach (var component in source.components.Skip(1))
        {
            var clone = (Component)Activator.CreateInstance(component.GetType(), true);
            clone.gameObject = copy;
            copy.components.Add(clone);
            map[component] = clone;
        }
        foreach (var child in source.transform.children)
            Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
        return copy;
    }
}
