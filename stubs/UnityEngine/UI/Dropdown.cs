// Stand-in for the Unity engine: a drop-down list; setting value to another option tells the listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI;

public class Dropdown : MonoBehaviour
{
    public class OptionData
    {
        public string text;
    }

    public class DropdownEvent
    {
        readonly List<Action<int>> listeners = new List<Action<int>>();

        public void AddListener(Action<int> call) => listeners.Add(call);

        public void Invoke(int value) => listeners.ForEach(listener => listener(value));
    }

    int mValue;

    public List<OptionData> options { get; } = new List<OptionData>();
    public DropdownEvent onValueChanged { get; } = new DropdownEvent();

    public int value
    {
        get => mValue;
        set
        {
            value = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
            if (value == mValue)
                return;
            mValue = value;
            onValueChanged.Invoke(value);
        }
    }

    /// <summary>
    /// Keeps value as it was, unlike Unity, whose ClearOptions also sets value to 0 without telling
    /// listeners.
    /// </summary>
    public void ClearOptions() => options.Clear();

    public void AddOptions(List<string> options) => this.options.AddRange(options.Select(o => new OptionData { text = o }));
}
