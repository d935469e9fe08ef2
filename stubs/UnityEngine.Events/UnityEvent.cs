// Stand-in for UnityEngine.Events (Unity engine core): UnityEventBase, UnityEvent, UnityEvent<T0> and the UnityAction
// delegates; listeners are called in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// A callback without arguments.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A callback with one argument.
    /// </summary>
    public delegate void UnityAction<T0>(T0 _arg0);

    /// <summary>
    /// A callback with two arguments.
    /// </summary>
    public delegate void UnityAction<T0, T1>(T0 _arg0, T1 _arg1);

    /// <summary>
    /// Base of the events: the listeners added from code.
    /// </summary>
    public abstract class UnityEventBase
    {
        /// <summary>The listeners in the order added.</summary>
        private protected readonly List<System.Delegate> listeners = new List<System.Delegate>();

        /// <summary>
        /// Removes every listener added from code.
        /// </summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }

    /// <summary>
    /// An event without arguments.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Adds a listener (a repeat is called again, as in Unity).
        /// </summary>
        public void AddListener(UnityAction _call)
        {
            listeners.Add(_call);
        }

        /// <summary>
        /// Removes every registration of a listener.
        /// </summary>
        public void RemoveListener(UnityAction _call)
        {
            listeners.RemoveAll(l => l.Equals(_call));
        }

        /// <summary>
        /// Calls every listener in order (a snapshot: listeners added or removed meanwhile take effect next time).
        /// </summary>
        public void Invoke()
        {
            foreach (System.Delegate listener in listeners.ToArray())
            {
                ((UnityAction)listener)();
            }
        }
    }

    /// <summary>
    /// An event with one argument.
    /// </summary>
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Adds a listener.
        /// </summary>
        public void AddListener(UnityAction<T0> _call)
        {
            listeners.Add(_call);
        }

        /// <summary>
        /// Removes every registration of a listener.
        /// </summary>
        public void RemoveListener(UnityAction<T0> _call)
        {
            listeners.RemoveAll(l => l.Equals(_call));
        }

        /// <summary>
        /// Calls every listener in order with the argument.
        /// </summary>
        public void Invoke(T0 _arg0)
        {
            foreach (System.Delegate listener in listeners.ToArray())
            {
                ((UnityAction<T0>)listener)(_arg0);
            }
        }
    }
}
