// Stand-in for Unity 5's UnityEngine.UI: the components' data and events; draws nothing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Each control keeps only its data. Button, Toggle and Slider raise their UnityEvents when
    /// they are clicked or their value changes, and ScrollRect moves its content while the pointer
    /// drags it.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        string m_Text = string.Empty;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        float m_FillAmount = 1f;
        public Sprite sprite;
        public Type type;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour { }

    public class Selectable : UIBehaviour
    {
        Graphic m_TargetGraphic;
        public bool interactable = true;
        public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

        // As in Unity, a selectable without a target graphic takes the one on its object.
        void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }

        internal bool Usable() { return IsActive() && interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Any pointer button counts as a click here, whereas Unity's Button reacts only to the
        /// left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (Usable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        /// <summary>
        /// Any pointer button flips the toggle here, whereas Unity's Toggle needs the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (Usable()) isOn = !isOn; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        float m_MaxValue = 1f, m_Value; // the minimum stays 0: nothing sets it
        public RectTransform fillRect;
        public SliderEvent onValueChanged = new SliderEvent();

        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public virtual float value { get { return m_Value; } set { Set(value); } }

        // Keeps the value within the range and reports a change, as Unity's Slider.Set does.
        void Set(float input)
        {
            float v = Mathf.Clamp(input, 0f, m_MaxValue);
            if (v == m_Value) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        string m_Text = string.Empty;
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    // Dragging moves the content with the pointer (on its enabled axes); there are no bounds,
    // inertia or elasticity, and wheel scrolling does nothing.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
        Vector2 m_PointerStart, m_ContentStart;
        bool m_Dragging;

        // Where the pointer is in this rect's local space (screen pixels are world units on an overlay canvas).
        Vector2 LocalCursor(PointerEventData eventData) { return transform.InverseTransformPoint(eventData.position); }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive()) return;
            m_PointerStart = LocalCursor(eventData);
            m_ContentStart = content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive()) return;
            Vector2 position = m_ContentStart + (LocalCursor(eventData) - m_PointerStart);
            if (!horizontal) position.x = content.anchoredPosition.x;
            if (!vertical) position.y = content.anchoredPosition.y;
            content.anchoredPosition = position;
        }

        public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }

        public virtual void OnScroll(PointerEventData data) { }

        protected virtual void LateUpdate() { }
    }
}
