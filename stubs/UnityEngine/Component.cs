// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity engine core): a part of a game object, and one that
// can be enabled (OnEnable / OnDisable).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        /// <summary>The object this component is on.</summary>
        internal GameObject owner;

        /// <summary>Awake was called.</summary>
        internal bool awoken;

        /// <summary>OnEnable was called and OnDisable not since.</summary>
        internal bool enableCalled;

        /// <summary>Start was called (or is running).</summary>
        internal bool started;

        internal override string GetName()
        {
            return owner == null ? base.GetName() : owner.name;
        }

        internal override void SetName(string _value)
        {
            if (owner == null)
            {
                base.SetName(_value);
            }
            else
            {
                owner.name = _value;
            }
        }

        /// <summary>The object this component is on.</summary>
        public GameObject gameObject => owner;

        /// <summary>The object's transform.</summary>
        public Transform transform => owner.transform;

        /// <summary>The object's tag.</summary>
        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        /// <summary>True when the object's tag matches.</summary>
        public bool CompareTag(string _tag)
        {
            return owner.CompareTag(_tag);
        }

        /// <summary>The first component of that type on the same object.</summary>
        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        /// <summary>The first component of that type on the same object.</summary>
        public Component GetComponent(Type _type)
        {
            return owner.GetComponent(_type);
        }

        /// <summary>Every component of that type on the same object.</summary>
        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        /// <summary>The first component of that type on the object or its descendants.</summary>
        public T GetComponentInChildren<T>(bool _includeInactive = false)
        {
            return owner.GetComponentInChildren<T>(_includeInactive);
        }

        /// <summary>Every component of that type on the object and its descendants.</summary>
        public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(_includeInactive);
        }

        /// <summary>The first component of that type on the object or its parents.</summary>
        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>
        /// Enabled flag; changing it on a live active object calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }

        /// <summary>Enabled and on an active object.</summary>
        public bool isActiveAndEnabled => isEnabled && owner != null && owner.activeInHierarchy && !destroyed;

        /// <summary>Sets the flag without messages (used by cloning).</summary>
        internal void SetEnabledSilently(bool _value)
        {
            isEnabled = _value;
        }
    }
}
