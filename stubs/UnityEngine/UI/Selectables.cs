// Stand-in for UnityEngine.UI controls (Selectable, Button, Toggle, Slider, InputField, ScrollRect): written from the callers in src/.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler,
        ISelectHandler, IDeselectHandler
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }

        // The editor points targetGraphic at the Image beside the control; a control made without
        // one gets that Image here.
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null)
                    m_TargetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }

        protected override void Awake()
        {
            if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
        }

        // interactable, and no CanvasGroup above it turns interaction off.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.gameObject.FindComponent(typeof(CanvasGroup)) as CanvasGroup;
                if (g != null)
                {
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) break;
                }
            }
            return true;
        }

        public virtual void Select()
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable()) Select();
        }

        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            Press();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        // Listeners hear only a real change.
        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            // one toggle of a group is on: turning one on turns the others off
            if (value && m_Group != null)
                foreach (var t in FindObjectsOfType<Toggle>())
                    if (t != this && t.m_Group == m_Group) t.isOn = false;
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void InternalToggle()
        {
            if (!IsActive() || !IsInteractable() || isOn && m_Group != null && !m_Group.allowSwitchOff) return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            InternalToggle();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue = 0f;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set { if (m_WholeNumbers != value) { m_WholeNumbers = value; Set(m_Value); } }
        }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            return v;
        }

        // Clamps to [minValue, maxValue] (rounded with wholeNumbers); listeners hear only a change.
        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue) return;
            m_Value = newValue;
            if (sendCallback) m_OnValueChanged.Invoke(newValue);
        }

        public virtual void OnDrag(PointerEventData eventData) { }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            eventData.useDragThreshold = false;
        }
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password}
        public enum LineType { SingleLine}

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] ContentType m_ContentType = ContentType.Standard;
        [SerializeField] LineType m_LineType = LineType.SingleLine;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        bool m_Focused;
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) text = m_Text;
            }
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        // Cut to characterLimit (and to one line for a single-line field); listeners hear only a change.
        void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (m_LineType == LineType.SingleLine) value = value.Replace("\0", "").Replace("\n", "").Replace("\r", "");
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            UpdateLabel();
            if (sendCallback) m_OnValueChanged.Invoke(m_Text);
        }

        // The label shows the text (dots for a password); the placeholder shows while it is empty.
        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_ContentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;
            if (m_Placeholder != null)
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        // A field made without its children gets the two the editor's default InputField has.
        protected override void Awake()
        {
            base.Awake();
            if (m_Placeholder == null) m_Placeholder = UIChild.Add<Text>(transform, "Placeholder");
            if (m_TextComponent == null) m_TextComponent = UIChild.Add<Text>(transform, "Text");
        }

        protected override void OnEnable()
        {
            UpdateLabel();
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            m_Focused = true;
        }

        // Losing focus ends the edit, as a tap elsewhere or the keyboard's done key would.
        public void DeactivateInputField()
        {
            if (!m_Focused) return;
            m_Focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            ActivateInputField();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            DeactivateInputField();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
        }
    }

    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic}

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] bool m_Inertia = true;
        [SerializeField] float m_DecelerationRate = 0.135f;
        [SerializeField] float m_ScrollSensitivity = 1f;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        Vector2 m_Velocity;
        bool m_Dragging;
        Vector2 m_PrevPosition;
        bool m_HasPrev;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        // A scroll view made without its children gets the editor's default Viewport/Content.
        protected override void Awake()
        {
            if (m_Viewport == null) m_Viewport = UIChild.Add<RectTransform>(transform, "Viewport");
            if (m_Content == null) m_Content = UIChild.Add<RectTransform>(m_Viewport, "Content");
        }

        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
        }

        // Content bounds in the viewport's frame, from the content's rect and local position.
        void Bounds(out Rect view, out Rect contentRect)
        {
            view = viewRect != null ? viewRect.rect : new Rect();
            var r = m_Content.rect;
            Vector2 p = m_Content.localPosition;
            contentRect = new Rect(p.x + r.xMin, p.y + r.yMin, r.width, r.height);
        }

        float GetNormalized(int axis)
        {
            if (m_Content == null) return 0;
            Bounds(out var view, out var c);
            float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
            float cMin = axis == 0 ? c.xMin : c.yMin, cSize = axis == 0 ? c.width : c.height;
            if (cSize <= viewSize) return viewMin > cMin ? 1 : 0;
            return (viewMin - cMin) / (cSize - viewSize);
        }

        // Moves the content so that value 0 shows its start (left / bottom) and 1 its end.
        void SetNormalized(float value, int axis)
        {
            if (m_Content == null) return;
            Bounds(out var view, out var c);
            float viewMin = axis == 0 ? view.xMin : view.yMin, viewSize = axis == 0 ? view.width : view.height;
            float cMin = axis == 0 ? c.xMin : c.yMin, cSize = axis == 0 ? c.width : c.height;
            float hidden = cSize - viewSize;
            float offset = (viewMin - value * hidden) - cMin;
            if (Mathf.Abs(offset) <= 0.01f) return;
            var pos = m_Content.anchoredPosition;
            if (axis == 0) pos.x += offset; else pos.y += offset;
            m_Content.anchoredPosition = pos;
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalized(0); }
            set { SetNormalized(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { SetNormalized(value, 1); }
        }

        // Inertia slows the content down after a drag; a moved content tells onValueChanged once a frame.
        protected virtual void LateUpdate()
        {
            if (m_Content == null) return;
            float dt = Time.unscaledDeltaTime;
            if (!m_Dragging && m_Velocity != Vector2.zero && dt > 0)
            {
                if (m_Inertia)
                {
                    var pos = m_Content.anchoredPosition;
                    if (m_Horizontal) pos.x += m_Velocity.x * dt;
                    if (m_Vertical) pos.y += m_Velocity.y * dt;
                    m_Content.anchoredPosition = pos;
                    m_Velocity *= Mathf.Pow(m_DecelerationRate, dt);
                    if (m_Velocity.magnitude < 1) m_Velocity = Vector2.zero;
                    if (m_MovementType != MovementType.Unrestricted)
                    {
                        var n = normalizedPosition;
                        var clamped = new Vector2(Mathf.Clamp01(n.x), Mathf.Clamp01(n.y));
                        if (clamped != n) { normalizedPosition = clamped; m_Velocity = Vector2.zero; }
                    }
                }
                else
                {
                    m_Velocity = Vector2.zero;
                }
            }
            var now = m_Content.anchoredPosition;
            if (m_HasPrev && now != m_PrevPosition) m_OnValueChanged.Invoke(normalizedPosition);
            m_PrevPosition = now;
            m_HasPrev = true;
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            m_Dragging = true;
        }

        // The content follows the pointer along the axes the view scrolls on.
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || m_Content == null) return;
            var pos = m_Content.anchoredPosition;
            if (m_Horizontal) pos.x += eventData.delta.x;
            if (m_Vertical) pos.y += eventData.delta.y;
            m_Content.anchoredPosition = pos;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (m_Content == null || !IsActive()) return;
            var pos = m_Content.anchoredPosition;
            var d = data.scrollDelta;
            d.y *= -1;
            if (m_Vertical && !m_Horizontal) { if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) d.y = d.x; d.x = 0; }
            if (m_Horizontal && !m_Vertical) { if (Mathf.Abs(d.y) > Mathf.Abs(d.x)) d.x = d.y; d.y = 0; }
            pos += d * m_ScrollSensitivity;
            m_Content.anchoredPosition = pos;
        }
    }

    static class UIChild
    {
        internal static T Add<T>(Transform parent, string name) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }
    }
}
