// Stand-in for UnityEngine.ScriptableObject (Unity engine core): data assets; CreateInstance calls Awake and OnEnable.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A data asset that lives outside scenes.
    /// </summary>
    public class ScriptableObject : Object
    {
        /// <summary>
        /// A new instance of that type (Awake and OnEnable run).
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>
        /// A new instance of that type (Awake and OnEnable run).
        /// </summary>
        public static ScriptableObject CreateInstance(Type _type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(_type, true);
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
            return so;
        }
    }
}
