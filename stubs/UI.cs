// Stand-in for uGUI's Dropdown (UnityEngine.UI).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI;

public class Dropdown : Behaviour
{
    public List<string> options = new List<string>();
    /// <summary>
    /// A plain string here, whereas uGUI's captionText is the Text component that shows the chosen
    /// option.
    /// </summary>
    public string captionText = "";
    public DropdownEvent onValueChanged = new DropdownEvent();
    int _value;

    public int value {
        get => _value;
        set {
            value = Math.Clamp(value, 0, Math.Max(options.Count - 1, 0));
            if (value == _value)
                return;
            _value = value;
            RefreshShownValue();
            onValueChanged.Invoke(value);
        }
    }

    public void ClearOptions()
    {
        options.Clear();
        _value = 0;
        RefreshShownValue();
    }

    public void AddOptions(List<string> options) => this.options.AddRange(options);
    public void RefreshShownValue() => captionText = options.Count > 0 ? options[_value] : "";

    public class DropdownEvent
    {
        Action<int> _listeners;
        public void AddListener(Action<int> call) => _listeners += call;
        public void Invoke(int value) => _listeners?.Invoke(value);
    }
}
