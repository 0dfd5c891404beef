// Stand-in for UnityEngine.UI: the graphics hold what they show (text, sprite, texture, colour and a
// fading alpha) and draw nothing; the controls hold their values and raise their events when a value
// changes, from code or from the player's commands.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        /// <summary>
        /// ignoreTimeScale is ignored; the fade always runs on the player's game time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
    }

    public class Selectable : Component
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn { get => on; set { if (on != value) { on = value; onValueChanged.Invoke(value); } } }
    }

    public class ToggleGroup : Component { }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float current;
        /// <summary>
        /// Unlike Unity, changing minValue or maxValue does not re-clamp the current value. The
        /// value only moves into range at the next set.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                var clamped = Math.Max(minValue, Math.Min(maxValue, value));
                if (clamped != current) { current = clamped; onValueChanged.Invoke(clamped); }
            }
        }

        public void SetValueWithoutNotify(float input) => current = Math.Max(minValue, Math.Min(maxValue, input));
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float current;
        public float size { get; set; } = 0.2f;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public float value
        {
            get => current;
            set
            {
                var clamped = Math.Clamp(value, 0, 1);
                if (clamped != current) { current = clamped; onValueChanged.Invoke(clamped); }
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        string current = "";
        public Text textComponent { get; set; }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public OnChangeEvent onValueChange => onValueChanged;

        public string text
        {
            get => current;
            set
            {
                value ??= "";
                if (textComponent != null) textComponent.text = value;
                if (value != current) { current = value; onValueChanged.Invoke(value); }
            }
        }
    }

    public class AspectRatioFitter : Component
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1;
    }

    public class Outline : Component
    {
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
    }
}
