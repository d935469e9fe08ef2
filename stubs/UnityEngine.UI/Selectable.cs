// Stand-in for uGUI's UnityEngine.UI.Selectable: interactable state, colours, target graphic and up/down navigation.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the interactive UI controls. Navigation goes in reading order of the enabled, interactable
    /// selectables: higher on screen first, then the order in which they were enabled.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        private static readonly List<Selectable> enabledSelectables = new List<Selectable>();
        private bool m_Interactable = true;
        private ColorBlock m_Colors = new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
            pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
            colorMultiplier = 1f
        };

        static Selectable()
        {
            Engine.Resetting += enabledSelectables.Clear;
        }

        /// <summary>Whether the control reacts to input (true by default).</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>Tints of the control's states.</summary>
        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        /// <summary>The graphic the state tints apply to.</summary>
        public Graphic targetGraphic { get; set; }

        /// <summary>
        /// True when the control and every CanvasGroup above it (up to one that ignores its parents) allow interaction.
        /// </summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary>The previous control in reading order, or null.</summary>
        public Selectable FindSelectableOnUp()
        {
            List<Selectable> order = ReadingOrder();
            int index = order.IndexOf(this);
            return index > 0 ? order[index - 1] : null;
        }

        /// <summary>The next control in reading order, or null.</summary>
        public Selectable FindSelectableOnDown()
        {
            List<Selectable> order = ReadingOrder();
            int index = order.IndexOf(this);
            return index >= 0 && index < order.Count - 1 ? order[index + 1] : null;
        }

        /// <summary>Selects this control's object in the current event system when pressed.</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        /// <summary>Joins the navigable controls.</summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (!enabledSelectables.Contains(this))
            {
                enabledSelectables.Add(this);
            }
        }

        /// <summary>Leaves the navigable controls.</summary>
        protected override void OnDisable()
        {
            enabledSelectables.Remove(this);
            base.OnDisable();
        }

        private List<Selectable> ReadingOrder()
        {
            List<Selectable> order = new List<Selectable>();
            foreach (Selectable s in enabledSelectables)
            {
                if (s != null && (s == this || (s.IsActive() && s.IsInteractable())))
                {
                    order.Add(s);
                }
            }
            List<Selectable> registered = new List<Selectable>(order);
            order.Sort((a, b) =>
            {
                int byHeight = b.transform.position.y.CompareTo(a.transform.position.y);
                return byHeight != 0 ? byHeight : registered.IndexOf(a).CompareTo(registered.IndexOf(b));
            });
            return order;
        }
    }
}
