// Stand-in for Unity's UI (UnityEngine.UI and CanvasGroup): controls keep their state and raise
// their events; nothing is drawn or laid out.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color disabledColor;
    }

    public class RectOffset
    {
        public int left;
        public int top;
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize;
        public int resizeTextMaxSize;
    }

    public class Image : Graphic
    {
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 cellSize;
        public Vector2 spacing;
        public int constraintCount;
    }

    public class Selectable : MonoBehaviour
    {
        bool isInteractable = true;
        public ColorBlock colors;

        public bool interactable
        {
            get { return isInteractable; }
            set { isInteractable = value; }
        }

        /// <summary>Interactable itself and allowed by every CanvasGroup on it or above it.</summary>
        public bool IsInteractable()
        {
            if (!isInteractable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (var group in t.gameObject.components.OfType<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// This raises onClick whatever the button's state or pointer button, unlike Unity, which
        /// ignores clicks on an inactive or non-interactable button and clicks from any button but
        /// the left.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on = true;
        ToggleGroup toggleGroup;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                toggleGroup?.toggles.Add(this);
            }
        }

        /// <summary>Turning one toggle of a group on turns the others off.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (value && toggleGroup != null)
                {
                    foreach (var other in toggleGroup.toggles.ToArray())
                    {
                        if (other != this)
                        {
                            other.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // In a group one toggle stays on: clicking the one that is on changes nothing.
            if (!(isOn && toggleGroup != null))
            {
                isOn = !isOn;
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float sliderValue;
        public RectTransform fillRect;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>Clamped to 0..1; a change raises onValueChanged.</summary>
        public float value
        {
            get { return sliderValue; }
            set
            {
                // The bounds are fixed at 0 and 1 here; Unity clamps to the slider's minValue and
                // maxValue, which default to those.
                float clamped = value < 0f ? 0f : value > 1f ? 1f : value;
                if (clamped == sliderValue)
                {
                    return;
                }
                sliderValue = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        int selected;
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get { return selected; }
            set
            {
                if (selected == value)
                {
                    return;
                }
                // Any int is kept and the caption is left as it is, unlike Unity, which clamps the
                // value to the option list and refreshes the caption.
                selected = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public enum InputType
        {
            Standard
        }

        public enum ContentType
        {
            Standard
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        public string text = string.Empty;
        public Graphic placeholder;
        public Text textComponent;
        public InputType inputType;
        public ContentType contentType;
        public SubmitEvent onEndEdit = new SubmitEvent();

        public bool isFocused { get; internal set; }
    }
}
