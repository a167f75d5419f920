// A plain stand-in for Unity's UI, events and rendering enums, and for TextMeshPro: Unity can't run
// here. Only the members that the scripts and the start call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();

        public void AddListener(UnityAction<T> call) => listeners.Add(call);

        public void Invoke(T arg)
        {
            foreach (var listener in listeners.ToArray())
            {
                listener(arg);
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Setting isOn to a new value calls the onValueChanged listeners.
    /// </summary>
    public class Toggle : Behaviour
    {
        bool value;
        public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => value;
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>
    /// Setting value clamps it to 0..maxValue and, when it changes, calls the onValueChanged
    /// listeners.
    /// </summary>
    public class Slider : Behaviour
    {
        float current;
        public float maxValue { get; set; } = 1;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp(value, 0, maxValue);
                if (current != clamped)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        SrcAlpha = 5,
        OneMinusSrcAlpha = 10
    }

    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }
}

namespace TMPro
{
    /// <summary>
    /// Adding it gives the object a RectTransform in place of its Transform.
    /// </summary>
    public class TextMeshPro : UnityEngine.Component
    {
        public string text { get; set; } = "";
        public float fontSize { get; set; }
    }
}
