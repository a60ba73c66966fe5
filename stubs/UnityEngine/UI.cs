// Stand-in for Unity's UnityEngine.UI (no rendering here): components keep what the game sets;
// Button, Toggle and InputField also take the host's taps and typing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Value setters fire their change events only when the stored value changes, and the Press
    /// helpers do nothing on a control that is inactive or not interactable.
    /// </summary>
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        [SerializeField] string textValue = "";

        public string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float fillAmountValue = 1f;

        public float fillAmount
        {
            get { return fillAmountValue; }
            set { fillAmountValue = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
            RectTransform rt = transform as RectTransform;
            if (sprite == null || rt == null) return;
            rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        /// <summary>The target graphic as an Image; like Unity's Awake, an unset target is the object's own Graphic.</summary>
        public Image image
        {
            get
            {
                if (targetGraphic == null) targetGraphic = GetComponent<Graphic>();
                return targetGraphic as Image;
            }
            set { targetGraphic = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>Host helper: a tap on the button.</summary>
        public void Press()
        {
            if (!IsActive() || !interactable) return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] bool isOnValue;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>
        /// No toggle group exists here, so switching one toggle on turns no other toggle off, as
        /// Unity's ToggleGroup would.
        /// </summary>
        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>Host helper: a tap on the toggle.</summary>
        public void Press()
        {
            if (!IsActive() || !interactable) return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        public float minValue;
        public float maxValue = 1f;
        [SerializeField] float valueValue;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return Mathf.Clamp(valueValue, minValue, maxValue); }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (valueValue == v) return;
                valueValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] string textValue = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return textValue; }
            set
            {
                value = value ?? "";
                if (textValue == value) return;
                textValue = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>Host helper: the player types text and ends the edit.</summary>
        public void Type(string text)
        {
            this.text = text;
            onEndEdit.Invoke(this.text);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;

        public void StopMovement()
        {
            // Nothing scrolls by itself here, so there is no motion to stop.
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    /// <summary>A mesh as a flat triangle list of vertices.</summary>
    public class VertexHelper
    {
        List<UIVertex> stream = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> list)
        {
            list.Clear();
            list.AddRange(stream);
        }

        public void Clear()
        {
            stream.Clear();
        }

        public void AddUIVertexTriangleStream(List<UIVertex> list)
        {
            stream.AddRange(list);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
