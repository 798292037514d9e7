// Stand-in for Unity's UI (UnityEngine.UI): the widgets keep what they would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {
    public class Image : Behaviour { public Sprite sprite; }
    public class Text : Behaviour { public string text; }
    public class Button : Behaviour { }
    /// <summary>
    /// Setting isOn here calls no listeners, and the class has no onValueChanged, unlike Unity's
    /// Toggle, whose setter invokes it.
    /// </summary>
    public class Toggle : Behaviour { public bool isOn { get; set; } = true; }

    public class Dropdown : Behaviour {
        public class OptionData {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent {
            readonly List<Action<int>> listeners = new List<Action<int>>();
            public void AddListener(Action<int> listener) { listeners.Add(listener); }
            internal void Invoke(int value) { foreach (Action<int> l in listeners.ToList()) l(value); }
        }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int selected;

        // A change of value calls the listeners, as a pick in the list does.
        public int value {
            get { return selected; }
            set {
                if (value == selected) return;
                selected = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetValueWithoutNotify(int input) { selected = input; }
    }
}
