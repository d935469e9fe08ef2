// Stand-in for uGUI's UnityEngine.EventSystems event data (AbstractEventData, BaseEventData, PointerEventData).
namespace UnityEngine.EventSystems
{
    /// <summary>Base of every event's data: whether a handler used it.</summary>
    public abstract class AbstractEventData
    {
        /// <summary>True once a handler has used the event.</summary>
        public virtual bool used { get; private set; }

        /// <summary>Marks the event as used.</summary>
        public virtual void Use()
        {
            used = true;
        }

        /// <summary>Clears the used flag.</summary>
        public virtual void Reset()
        {
            used = false;
        }
    }

    /// <summary>Event data tied to an event system.</summary>
    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem eventSystem;

        /// <summary>Event data for the given event system.</summary>
        public BaseEventData(EventSystem _eventSystem)
        {
            eventSystem = _eventSystem;
        }

        /// <summary>The selected object of the event system.</summary>
        public GameObject selectedObject
        {
            get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
            set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value); }
        }
    }

    /// <summary>Data of a pointer (mouse or touch) event, as the host fills it for clicks and drags.</summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Mouse button of the event.</summary>
        public enum InputButton
        {
            /// <summary>Left button.</summary>
            Left = 0,
            /// <summary>Right button.</summary>
            Right = 1,
            /// <summary>Middle button.</summary>
            Middle = 2
        }

        /// <summary>Pointer event data for the given event system.</summary>
        public PointerEventData(EventSystem _eventSystem) : base(_eventSystem)
        {
        }

        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position { get; set; }

        /// <summary>Button of the event (Left by default).</summary>
        public InputButton button { get; set; }

        /// <summary>The object the pointer is over.</summary>
        public GameObject pointerEnter { get; set; }

        /// <summary>The object that received the press.</summary>
        public GameObject pointerPress { get; set; }

        /// <summary>The object being dragged.</summary>
        public GameObject pointerDrag { get; set; }
    }
}
