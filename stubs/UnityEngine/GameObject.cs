// Stand-in for the Unity engine: an object of the scene, holding its Transform and components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    public string tag = "Untagged";
    public int layer;
    /// <summary>Set by the host: a prefab, with its children, is kept out of the scene and gets no messages.</summary>
    public bool isPrefab;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    internal bool InScene => IsAlive && !transform.root.gameObject.isPrefab;

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component
    {
        var component = (T)System.Activator.CreateInstance(typeof(T), true);
        component.gameObject = this;
        components.Add(component);
        Serializer.Fill(component);
        Engine.Awake(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
}
