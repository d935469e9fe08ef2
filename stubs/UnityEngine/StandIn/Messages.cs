// Stand-in for the Unity player's message dispatch: calls a script's Awake, Start, Update ... found by reflection on its
// public or private instance methods; an exception in a message is logged and the frame goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Finds and calls the engine messages of scripts.
    /// </summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The parameterless instance method of that name on the type or its script bases, or null.
        /// </summary>
        internal static MethodInfo Find(Type _type, string _name)
        {
            if (cache.TryGetValue((_type, _name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = _type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethod(_name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            cache[(_type, _name)] = found;
            return found;
        }

        /// <summary>
        /// Calls the message if the target has it; returns its result (Start may return an IEnumerator).
        /// </summary>
        internal static object Send(object _target, string _name)
        {
            MethodInfo method = Find(_target.GetType(), _name);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(_target, null);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException ?? e);
            }
            return null;
        }

        /// <summary>
        /// Logs an exception thrown by a script as Unity does.
        /// </summary>
        internal static void Log(Exception _e)
        {
            Debug.LogError(_e.ToString());
        }
    }
}
