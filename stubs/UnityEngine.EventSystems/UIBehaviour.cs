// Stand-in for uGUI's UnityEngine.EventSystems.UIBehaviour: the MonoBehaviour base of every uGUI component.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the uGUI components; the engine calls its lifecycle messages like any MonoBehaviour's.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>Unity message: called once when the component wakes.</summary>
        protected virtual void Awake()
        {
        }

        /// <summary>Unity message: called when the component becomes enabled and active.</summary>
        protected virtual void OnEnable()
        {
        }

        /// <summary>Unity message: called when the component becomes disabled or inactive.</summary>
        protected virtual void OnDisable()
        {
        }

        /// <summary>Unity message: called when the component is destroyed.</summary>
        protected virtual void OnDestroy()
        {
        }

        /// <summary>True while the component is enabled on an object active in the hierarchy.</summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
