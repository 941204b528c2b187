// Stand-in for the Unity engine: a part attached to a GameObject.
using System.Linq;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    internal override bool IsAlive => !destroyed && gameObject.IsAlive;

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Inactive children are included here, unlike Unity's default.
    /// </summary>
    public T[] GetComponentsInChildren<T>() =>
        gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
}
