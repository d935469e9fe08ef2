// Stand-in for uGUI's UnityEngine.UI.Toggle: an on/off state whose changes raise onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>An on/off switch.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>The event a change of state raises with the new state.</summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;

        /// <summary>Listeners called with the new state on each change.</summary>
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>The state; setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>A left click flips the state when the toggle is active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }
    }
}
