// Stand-in for the Unity engine: the saved fields of a component (public or [SerializeField]), which the
// engine fills in when it makes a component and copies when it clones one.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Serializer
{
    static IEnumerable<FieldInfo> Saved(Type type)
    {
        // Readonly fields are saved here, unlike Unity, which serializes no readonly field.
        for (; type != null; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsNotSerialized
                    && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    yield return field;
    }

    /// <summary>A saved [Serializable] class field left empty gets a new instance.</summary>
    internal static void Fill(object target)
    {
        foreach (var field in Saved(target.GetType()))
            if (field.GetValue(target) == null && IsSettings(field.FieldType))
                field.SetValue(target, Create(field.FieldType));
    }

    internal static void CopySaved(object from, object to, Dictionary<Object, Object> map)
    {
        foreach (var field in Saved(from.GetType()))
            field.SetValue(to, Copy(field.GetValue(from), map));
    }

    static object Copy(object value, Dictionary<Object, Object> map)
    {
        if (value is Object o)
            return map.TryGetValue(o, out var mapped) ? mapped : o;
        if (value is Array array)
        {
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(Copy(array.GetValue(i), map), i);
            return copy;
        }
        if (value == null || !IsSettings(value.GetType()))
            return value;
        var instance = Create(value.GetType());
        CopySaved(value, instance, map);
        return instance;
    }

    static bool IsSettings(Type type) => type.IsClass && !type.IsArray && type != typeof(string)
        && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type);

    static object Create(Type type) => type.GetConstructor(Type.EmptyTypes) != null
        ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
}
