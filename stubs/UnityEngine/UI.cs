// Stand-in for Unity's UI, events and pointer input: the state of each control, nothing drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public int pointerId;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
            if (sprite != null)
                rectTransform.sizeDelta = sprite.size;
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    /// <summary>
    /// A press or drag sets the value from where the pointer is along the slider's width.
    /// </summary>
    public class Slider : Behaviour, IPointerDownHandler, IDragHandler
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0;
        public float maxValue = 1;
        float value_;

        public float value
        {
            get { return value_; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == value_)
                    return;
                value_ = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>
        /// Unlike Unity's Slider, this stub ignores interactable and slider direction, and treats
        /// the rect's position as its centre in screen units with no camera conversion: a rect at x
        /// 100 with width 200 has left 0, so a press at x 50 gives 0.25 of the range.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            RectTransform rect = (RectTransform)transform;
            float left = rect.position.x - rect.sizeDelta.x / 2;
            value = minValue + Mathf.InverseLerp(left, left + rect.sizeDelta.x, eventData.position.x) * (maxValue - minValue);
        }

        public void OnDrag(PointerEventData eventData)
        {
            OnPointerDown(eventData);
        }
    }
}
