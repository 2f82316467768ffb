// Stand-in of the Unity engine's API (UnityEngine.UI), for running this client without Unity: UI elements hold their values as plain fields.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleGroup group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value) foreach (var other in (ToggleGroup.Of(this)?.Toggles() ?? Enumerable.Empty<Toggle>()).Where(t => t != this)) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal static ToggleGroup Of(Toggle toggle)
        {
            if (toggle.group != null) return toggle.group;
            // When group is unset, this stub takes the nearest ToggleGroup on an ancestor as the
            // toggle's group, while Unity groups a toggle only through its assigned group field.
            for (Transform t = toggle.transform.parent; t != null; t = t.parent)
                if (t.gameObject.components.FirstOrDefault(c => c is ToggleGroup) is ToggleGroup group) return group;
            return null;
        }
        internal IEnumerable<Toggle> Toggles() { return UnityStandIn.Descendants(gameObject).SelectMany(g => g.components.OfType<Toggle>()).Where(t => Of(t) == this); }
        public IEnumerable<Toggle> ActiveToggles() { return Toggles().Where(t => t.isOn).ToList(); }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = "";
        public bool isFocused { get; private set; }
        /// <summary>
        /// Focus is set at once and never cleared here, while Unity's InputField takes focus on a
        /// later update.
        /// </summary>
        public void ActivateInputField() { isFocused = true; }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        Text caption;
        public Text captionText { get { return caption ?? (caption = transform.Find("Label").GetComponent<Text>()); } set { caption = value; } }
        public DropdownEvent onValueChanged = new DropdownEvent();
        int selected;
        public int value
        {
            get { return selected; }
            set
            {
                if (selected == value || options.Count == 0) return;
                selected = Math.Max(0, Math.Min(value, options.Count - 1));
                captionText.text = options[selected].text;
                onValueChanged.Invoke(selected);
            }
        }
    }
}
