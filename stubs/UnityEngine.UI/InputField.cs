// Stand-in for uGUI's UnityEngine.UI.InputField: holds the typed text and its content type.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A text entry field; the host types into it by setting <see cref="text"/>.</summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        /// <summary>What the field accepts and how it shows it.</summary>
        public enum ContentType
        {
            /// <summary>Any text, shown as typed.</summary>
            Standard = 0,
            /// <summary>Any text, shown masked.</summary>
            Password = 7
        }

        private string m_Text = "";

        /// <summary>The field's text (null reads back as "").</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        /// <summary>What the field accepts (Standard by default).</summary>
        public ContentType contentType { get; set; }

        /// <summary>A left click focuses the field: it becomes the selected object.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }
}
