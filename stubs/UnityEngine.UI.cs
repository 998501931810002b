// Stand-in for Unity UI (UnityEngine.UI): Graphic, Image, Text, Selectable, Button, InputField, Dropdown.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        internal static readonly List<Graphic> fading = new List<Graphic>();
        float fadeFrom, fadeTo, fadeTime, fadeDuration;

        public Color color { get; set; } = Color.white;

        /// <summary>Moves color.a to alpha linearly over duration seconds of simulated time (at once when duration is 0).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unity fades the CanvasRenderer alpha and leaves color untouched, but here color.a
            // itself changes. ignoreTimeScale is ignored.
            fading.Remove(this);
            if (duration <= 0) { SetAlpha(alpha); return; }
            fadeFrom = color.a; fadeTo = alpha; fadeTime = 0; fadeDuration = duration;
            fading.Add(this);
        }

        /// <summary>
        /// An empty body, unlike Unity, which resizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public virtual void SetNativeSize() { }

        void SetAlpha(float a) { var c = color; c.a = a; color = c; }

        internal static void StepFades(float dt)
        {
            foreach (var g in fading.ToArray())
            {
                g.fadeTime += dt;
                float k = Math.Min(1f, g.fadeTime / g.fadeDuration);
                g.SetAlpha(g.fadeFrom + (g.fadeTo - g.fadeFrom) * k);
                if (k >= 1f || g.destroyed) fading.Remove(g);
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    /// <summary>Setting text does not raise onValueChanged; Host.Type does. isFocused from Host.Type until the next tap elsewhere.</summary>
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public string text { get; set; } = "";
        public bool isFocused => ReferenceEquals(Host.focused, this);
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    }

    public class Dropdown : Selectable { }
}
