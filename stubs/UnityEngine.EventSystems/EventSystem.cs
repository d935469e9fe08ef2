// Stand-in for uGUI's UnityEngine.EventSystems.EventSystem: the current event system and its selected object.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Keeps the selected UI object. <see cref="current"/> is the last enabled event system, or one made on
    /// first use when the scene has none.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static EventSystem currentSystem;
        private GameObject selected;

        /// <summary>The event system in use; made on an object "EventSystem" if none is live.</summary>
        public static EventSystem current
        {
            get
            {
                if (currentSystem == null)
                {
                    EventSystem made = new GameObject("EventSystem").AddComponent<EventSystem>();
                    currentSystem = made;
                }
                return currentSystem;
            }
            set
            {
                currentSystem = value;
            }
        }

        /// <summary>The selected object, or null.</summary>
        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        /// <summary>Selects an object (null clears the selection).</summary>
        public void SetSelectedGameObject(GameObject _selected)
        {
            selected = _selected;
        }

        /// <summary>Becomes the current event system.</summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            currentSystem = this;
        }

        /// <summary>Stops being the current event system.</summary>
        protected override void OnDisable()
        {
            if (ReferenceEquals(currentSystem, this))
            {
                currentSystem = null;
            }
            base.OnDisable();
        }
    }
}
