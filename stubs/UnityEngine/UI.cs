// Stand-in for Unity's uGUI components (UnityEngine.UI), UnityEvents (UnityEngine.Events), the
// AudioMixer (UnityEngine.Audio) and the UnityEngine.EventSystems namespace: plain holders of their
// values; events invoke their listeners. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Serializable so that Instantiate gives a copy its own event; the listeners added from code
    // are not copied, as in Unity. Persistent ones, set as on a prefab in the editor, are copied,
    // pointing at the copy's own component.
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        List<UnityAction> persistent = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        internal void AddPersistentListener(UnityAction call) { persistent.Add(call); }

        internal void Invoke()
        {
            foreach (UnityAction call in persistent.Concat(listeners).ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        internal void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A player can click the button while it is active, enabled and interactable; a click invokes onClick.
        internal bool Clickable { get { return this && enabled && interactable && gameObject.activeInHierarchy; } }

        internal void Click()
        {
            if (Clickable) onClick.Invoke();
        }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    // Slider: value is clamped to minValue..maxValue (0..1 unless set) and onValueChanged is invoked
    // when it changes, as Unity does.
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        internal float minValue;
        internal float maxValue = 1f;
        internal float m_value;

        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_value; }
            set
            {
                float v = Math.Min(Math.Max(value, minValue), maxValue);
                if (v == m_value) return;
                m_value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Scrollbar : Selectable
    {
        public float size = 0.2f;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }

    public class HorizontalLayoutGroup : MonoBehaviour { }
}

namespace UnityEngine.Audio
{
    // AudioMixer: an asset whose exposed parameters keep the values set on them.
    public class AudioMixer : Object
    {
        [NonSerialized] Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        // The value last set for a parameter, or false when none was set.
        internal bool TryGetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.EventSystems
{
    // The namespace only has to exist: src imports it and uses none of its types.
    internal static class EventSystemsPlaceholder { }
}
