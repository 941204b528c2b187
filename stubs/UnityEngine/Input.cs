// Stand-in for the Unity engine: the host sets what is held, the pointer and the axes; presses and releases
// are told from one frame to the next. The "Jump" button is Space.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> previous = new HashSet<KeyCode>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static Vector3 mousePosition { get; set; }
    public static bool mousePresent { get; set; } = true;
    public static bool touchSupported { get; set; }
    public static Touch[] touches { get; set; } = new Touch[0];

    /// <summary>Host: holds or releases a key.</summary>
    public static void SetKey(KeyCode key, bool down)
    {
        if (down)
            held.Add(key);
        else
            held.Remove(key);
    }

    /// <summary>Host: sets an axis, from -1 to 1.</summary>
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    public static void ResetInputAxes()
    {
        held.Clear();
        previous.Clear();
        axes.Clear();
    }

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    public static bool GetKeyUp(KeyCode key) => previous.Contains(key) && !held.Contains(key);
    public static bool GetButtonDown(string buttonName) => GetKeyDown(Button(buttonName));
    public static bool GetButtonUp(string buttonName) => GetKeyUp(Button(buttonName));
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

    static bool GetKeyDown(KeyCode key) => !previous.Contains(key) && held.Contains(key);
    static KeyCode Button(string buttonName) => buttonName == "Jump" ? KeyCode.Space : KeyCode.None;

    internal static void EndFrame()
    {
        previous.Clear();
        previous.UnionWith(held);
    }
}
