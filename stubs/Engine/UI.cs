// Stand-in for the engine: the UI components (UnityEngine.UI), CanvasGroup and UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Runtime listeners only; they are not copied by Instantiate, as in the engine.</summary>
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] internal float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] internal string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] internal bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    /// <summary>
    /// This Button has no onClick event, unlike the engine's Button, so listeners cannot be added
    /// to a click here.
    /// </summary>
    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] internal bool m_IsOn;
        [SerializeField] internal ToggleGroup m_Group;
        ToggleEvent valueChanged;

        public ToggleEvent onValueChanged { get { return valueChanged ?? (valueChanged = new ToggleEvent()); } }
        public ToggleGroup group { get { return m_Group; } set { SetToggleGroup(value, true); } }

        /// <summary>
        /// A change fires onValueChanged. Turning on inside an active group turns the group's others off; turning off
        /// the last one on is refused (stays on) unless the group allows switching off.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled
                    && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null) m_Group.toggles.Remove(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && isActiveAndEnabled)
            {
                if (!newGroup.toggles.Contains(this)) newGroup.toggles.Add(this);
                if (m_IsOn) newGroup.NotifyToggleOn(this);
            }
        }
        void OnEnable() { SetToggleGroup(m_Group, false); }
        void OnDisable() { SetToggleGroup(null, false); }
    }

    /// <summary>Knows the toggles that joined it while they were active and enabled.</summary>
    public class ToggleGroup : MonoBehaviour
    {
        [SerializeField] internal bool m_AllowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }
        public bool AnyTogglesOn() { return toggles.Exists(t => t.isOn); }
        public void NotifyToggleOn(Toggle toggle)
        {
            if (!toggles.Contains(toggle)) throw new ArgumentException("Toggle " + toggle.name + " is not part of ToggleGroup " + name);
            foreach (var t in toggles.ToArray()) if (t != toggle) t.isOn = false;
        }
        public void SetAllTogglesOff()
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            try { foreach (var t in toggles.ToArray()) t.isOn = false; }
            finally { m_AllowSwitchOff = old; }
        }
    }

    /// <summary>
    /// This InputField keeps only its text, with no onValueChanged or onEndEdit events, unlike the
    /// engine's InputField.
    /// </summary>
    public class InputField : Selectable
    {
        [SerializeField] internal string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] internal float m_Value;
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] internal Vector2 m_NormalizedPosition;
        public float horizontalNormalizedPosition { get { return m_NormalizedPosition.x; } set { m_NormalizedPosition.x = value; } }
        public float verticalNormalizedPosition { get { return m_NormalizedPosition.y; } set { m_NormalizedPosition.y = value; } }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing = Vector2.zero;
        public int constraintCount = 2;
    }
}
