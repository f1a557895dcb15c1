// Stand-in for the Unity engine: the UI controls (UnityEngine.UI) and UnityEvent, keeping their state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T value) { foreach (Action<T> l in listeners.ToArray()) l(value); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only here so that src/'s using directive compiles; src/ loads scenes through Application.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Sets color.a at once and ignores the duration; Unity fades the CanvasRenderer's alpha
        /// over time and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
    }

    public class Image : Graphic
    {
        public Sprite sprite, overrideSprite;
    }

    public class RawImage : Graphic
    {
        public Texture mainTexture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get => on;
            set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : Selectable
    {
        float min, max = 1, current;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, min, max);
                if (v != current) { current = v; onValueChanged.Invoke(v); }
            }
        }
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        string content = "";
        public string text
        {
            get => content;
            set { content = value ?? ""; if (textComponent != null) textComponent.text = content; }
        }
        /// <summary>
        /// Does nothing in this stub; in Unity it focuses the field for typing.
        /// </summary>
        public void ActivateInputField() { }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
