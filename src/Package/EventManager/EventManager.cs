using System;
using System.Collections.Generic;
using System.Reflection;
using Package.EventManager.Implementation;
using UnityEngine;

namespace Package.EventManager
{
    /// <summary>
    /// The game's event bus: one registry of topics keyed by name. An enum topic is keyed by its member
    /// name and a string topic by itself, so X.A and "A" are the same topic.
    /// Every listener of a topic is called in order; a Function topic returns the last listener's result.
    /// </summary>
    public static class EventManager
    {
        #region DELEGATES

        /// <summary>
        /// A listener without parameters and without result.
        /// </summary>
        public delegate void CustomDelegate();

        /// <summary>
        /// A listener with one parameter and without result.
        /// </summary>
        public delegate void CustomDelegate<T1>(T1 _arg1);

        /// <summary>
        /// A listener with two parameters and without result.
        /// </summary>
        public delegate void CustomDelegate<T1, T2>(T1 _arg1, T2 _arg2);

        /// <summary>
        /// A listener with three parameters and without result.
        /// </summary>
        public delegate void CustomDelegate<T1, T2, T3>(T1 _arg1, T2 _arg2, T3 _arg3);

        /// <summary>
        /// A listener with four parameters and without result.
        /// </summary>
        public delegate void CustomDelegate<T1, T2, T3, T4>(T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4);

        /// <summary>
        /// A listener with five parameters and without result.
        /// </summary>
        public delegate void CustomDelegate<T1, T2, T3, T4, T5>(T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4, T5 _arg5);

        /// <summary>
        /// A listener without parameters that returns a result.
        /// </summary>
        public delegate TResult CustomFunction<TResult>();

        /// <summary>
        /// A listener with one parameter that returns a result.
        /// </summary>
        public delegate TResult CustomFunction<TResult, T1>(T1 _arg1);

        /// <summary>
        /// A listener with two parameters that returns a result.
        /// </summary>
        public delegate TResult CustomFunction<TResult, T1, T2>(T1 _arg1, T2 _arg2);

        /// <summary>
        /// A listener with three parameters that returns a result.
        /// </summary>
        public delegate TResult CustomFunction<TResult, T1, T2, T3>(T1 _arg1, T2 _arg2, T3 _arg3);

        /// <summary>
        /// A listener with four parameters that returns a result.
        /// </summary>
        public delegate TResult CustomFunction<TResult, T1, T2, T3, T4>(T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4);

        /// <summary>
        /// A listener with five parameters that returns a result.
        /// </summary>
        public delegate TResult CustomFunction<TResult, T1, T2, T3, T4, T5>(T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4, T5 _arg5);

        #endregion

        #region REGISTRY

        /// <summary>
        /// One topic: its kind, its scene-change flag and its listeners in the order they were added.
        /// A topic that got listeners before its AddEvent is not yet created and behaves as an Event topic.
        /// </summary>
        private class TopicEntry
        {
            public bool created;
            public TopicType topicType = TopicType.Event;
            public bool removeOnSceneChange;
            public readonly List<Delegate> listeners = new List<Delegate>();
        }

        private static readonly Dictionary<string, TopicEntry> topics = new Dictionary<string, TopicEntry>();
        private static readonly Dictionary<Type, FieldInfo[]> ownerFields = new Dictionary<Type, FieldInfo[]>();

        private const string CLOSURE_THIS_FIELD = "<>4__this";
        private const string CLOSURE_PARENT_FIELD_PREFIX = "CS$<>8__locals";

        static EventManager()
        {
            // The reserved topics: LoadScene invokes them around a scene change.
            TopicEntry removeTopics = GetOrAddEntry(InternalTopics.RemoveTopics.ToString());
            removeTopics.created = true;
            removeTopics.listeners.Add(new CustomDelegate(RemoveFlaggedTopics));

            TopicEntry removeListeners = GetOrAddEntry(InternalTopics.RemoveListenersFromTopics.ToString());
            removeListeners.created = true;
            removeListeners.listeners.Add(new CustomDelegate(RemoveListenersOfDestroyedOwners));
        }

        #endregion

        #region ADD EVENT

        /// <summary>
        /// Creates an Event topic without parameters; a repeated AddEvent of the same name is ignored.
        /// With _removeOnSceneChange the topic is removed at the next scene change made by UtilitiesGen.LoadScene.
        /// </summary>
        public static void AddEvent(Enum _topic, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic.ToString(), TopicType.Event, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates an Event topic without parameters, keyed by the string.
        /// </summary>
        public static void AddEvent(string _topic, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic, TopicType.Event, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with one type argument: the parameter of an Event topic or the result of a Function topic.
        /// </summary>
        public static void AddEvent<T1>(Enum _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic.ToString(), _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with one type argument, keyed by the string.
        /// </summary>
        public static void AddEvent<T1>(string _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic, _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with two type arguments (for a Function topic the first is the result).
        /// </summary>
        public static void AddEvent<T1, T2>(Enum _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic.ToString(), _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with two type arguments, keyed by the string.
        /// </summary>
        public static void AddEvent<T1, T2>(string _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic, _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with three type arguments (for a Function topic the first is the result).
        /// </summary>
        public static void AddEvent<T1, T2, T3>(Enum _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic.ToString(), _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with three type arguments, keyed by the string.
        /// </summary>
        public static void AddEvent<T1, T2, T3>(string _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic, _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with four type arguments (for a Function topic the first is the result).
        /// </summary>
        public static void AddEvent<T1, T2, T3, T4>(Enum _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic.ToString(), _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with four type arguments, keyed by the string.
        /// </summary>
        public static void AddEvent<T1, T2, T3, T4>(string _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic, _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with five type arguments (for a Function topic the first is the result).
        /// </summary>
        public static void AddEvent<T1, T2, T3, T4, T5>(Enum _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic.ToString(), _topicType, _removeOnSceneChange);
        }

        /// <summary>
        /// Creates a topic with five type arguments, keyed by the string.
        /// </summary>
        public static void AddEvent<T1, T2, T3, T4, T5>(string _topic, TopicType _topicType = TopicType.Event, bool _removeOnSceneChange = false)
        {
            CreateTopic(_topic, _topicType, _removeOnSceneChange);
        }

        #endregion

        #region ADD LISTENER

        /// <summary>
        /// Adds a listener without parameters. A duplicate listener is ignored.
        /// </summary>
        public static void AddListener(Enum _topic, CustomDelegate _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a listener without parameters to a string topic.
        /// </summary>
        public static void AddListener(string _topic, CustomDelegate _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a listener with one parameter.
        /// </summary>
        public static void AddListener<T1>(Enum _topic, CustomDelegate<T1> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a listener with one parameter to a string topic.
        /// </summary>
        public static void AddListener<T1>(string _topic, CustomDelegate<T1> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a listener with two parameters.
        /// </summary>
        public static void AddListener<T1, T2>(Enum _topic, CustomDelegate<T1, T2> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a listener with two parameters to a string topic.
        /// </summary>
        public static void AddListener<T1, T2>(string _topic, CustomDelegate<T1, T2> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a listener with three parameters.
        /// </summary>
        public static void AddListener<T1, T2, T3>(Enum _topic, CustomDelegate<T1, T2, T3> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a listener with three parameters to a string topic.
        /// </summary>
        public static void AddListener<T1, T2, T3>(string _topic, CustomDelegate<T1, T2, T3> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a listener with four parameters.
        /// </summary>
        public static void AddListener<T1, T2, T3, T4>(Enum _topic, CustomDelegate<T1, T2, T3, T4> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a listener with four parameters to a string topic.
        /// </summary>
        public static void AddListener<T1, T2, T3, T4>(string _topic, CustomDelegate<T1, T2, T3, T4> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a value-returning listener without parameters.
        /// </summary>
        public static void AddListener<TResult>(Enum _topic, CustomFunction<TResult> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a value-returning listener without parameters to a string topic.
        /// </summary>
        public static void AddListener<TResult>(string _topic, CustomFunction<TResult> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with one parameter.
        /// </summary>
        public static void AddListener<TResult, T1>(Enum _topic, CustomFunction<TResult, T1> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with one parameter to a string topic.
        /// </summary>
        public static void AddListener<TResult, T1>(string _topic, CustomFunction<TResult, T1> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with two parameters.
        /// </summary>
        public static void AddListener<TResult, T1, T2>(Enum _topic, CustomFunction<TResult, T1, T2> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with two parameters to a string topic.
        /// </summary>
        public static void AddListener<TResult, T1, T2>(string _topic, CustomFunction<TResult, T1, T2> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with three parameters.
        /// </summary>
        public static void AddListener<TResult, T1, T2, T3>(Enum _topic, CustomFunction<TResult, T1, T2, T3> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with three parameters to a string topic.
        /// </summary>
        public static void AddListener<TResult, T1, T2, T3>(string _topic, CustomFunction<TResult, T1, T2, T3> _listener)
        {
            Listen(_topic, _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with four parameters.
        /// </summary>
        public static void AddListener<TResult, T1, T2, T3, T4>(Enum _topic, CustomFunction<TResult, T1, T2, T3, T4> _listener)
        {
            Listen(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Adds a value-returning listener with four parameters to a string topic.
        /// </summary>
        public static void AddListener<TResult, T1, T2, T3, T4>(string _topic, CustomFunction<TResult, T1, T2, T3, T4> _listener)
        {
            Listen(_topic, _listener);
        }

        #endregion

        #region REMOVE LISTENER

        /// <summary>
        /// Removes a listener (a delegate equal to the one added); removing an unknown one does nothing.
        /// </summary>
        public static void RemoveListener(Enum _topic, Delegate _listener)
        {
            RemoveListener(_topic.ToString(), _listener);
        }

        /// <summary>
        /// Removes a listener from a string topic; removing an unknown one does nothing.
        /// </summary>
        public static void RemoveListener(string _topic, Delegate _listener)
        {
            if (topics.TryGetValue(_topic, out TopicEntry entry))
            {
                entry.listeners.Remove(_listener);
            }
        }

        #endregion

        #region INVOKE

        /// <summary>
        /// Invokes a topic without arguments. A topic without listeners does nothing.
        /// </summary>
        public static void Invoke(Enum _topic)
        {
            Call(_topic.ToString());
        }

        /// <summary>
        /// Invokes a string topic without arguments.
        /// </summary>
        public static void Invoke(string _topic)
        {
            Call(_topic);
        }

        /// <summary>
        /// Invokes a topic with one argument.
        /// </summary>
        public static void Invoke<T1>(Enum _topic, T1 _arg1)
        {
            Call(_topic.ToString(), _arg1);
        }

        /// <summary>
        /// Invokes a string topic with one argument.
        /// </summary>
        public static void Invoke<T1>(string _topic, T1 _arg1)
        {
            Call(_topic, _arg1);
        }

        /// <summary>
        /// Invokes a topic with two arguments.
        /// </summary>
        public static void Invoke<T1, T2>(Enum _topic, T1 _arg1, T2 _arg2)
        {
            Call(_topic.ToString(), _arg1, _arg2);
        }

        /// <summary>
        /// Invokes a string topic with two arguments.
        /// </summary>
        public static void Invoke<T1, T2>(string _topic, T1 _arg1, T2 _arg2)
        {
            Call(_topic, _arg1, _arg2);
        }

        /// <summary>
        /// Invokes a topic with three arguments.
        /// </summary>
        public static void Invoke<T1, T2, T3>(Enum _topic, T1 _arg1, T2 _arg2, T3 _arg3)
        {
            Call(_topic.ToString(), _arg1, _arg2, _arg3);
        }

        /// <summary>
        /// Invokes a string topic with three arguments.
        /// </summary>
        public static void Invoke<T1, T2, T3>(string _topic, T1 _arg1, T2 _arg2, T3 _arg3)
        {
            Call(_topic, _arg1, _arg2, _arg3);
        }

        /// <summary>
        /// Invokes a topic with four arguments.
        /// </summary>
        public static void Invoke<T1, T2, T3, T4>(Enum _topic, T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4)
        {
            Call(_topic.ToString(), _arg1, _arg2, _arg3, _arg4);
        }

        /// <summary>
        /// Invokes a string topic with four arguments.
        /// </summary>
        public static void Invoke<T1, T2, T3, T4>(string _topic, T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4)
        {
            Call(_topic, _arg1, _arg2, _arg3, _arg4);
        }

        /// <summary>
        /// Invokes a Function topic without arguments and returns the last listener's result
        /// (default when there is none, or when the topic is an Event topic).
        /// </summary>
        public static TResult Invoke<TResult>(Enum _topic)
        {
            return Result<TResult>(Call(_topic.ToString()));
        }

        /// <summary>
        /// Invokes a string Function topic without arguments.
        /// </summary>
        public static TResult Invoke<TResult>(string _topic)
        {
            return Result<TResult>(Call(_topic));
        }

        /// <summary>
        /// Invokes a Function topic with one argument.
        /// </summary>
        public static TResult Invoke<TResult, T1>(Enum _topic, T1 _arg1)
        {
            return Result<TResult>(Call(_topic.ToString(), _arg1));
        }

        /// <summary>
        /// Invokes a string Function topic with one argument.
        /// </summary>
        public static TResult Invoke<TResult, T1>(string _topic, T1 _arg1)
        {
            return Result<TResult>(Call(_topic, _arg1));
        }

        /// <summary>
        /// Invokes a Function topic with two arguments.
        /// </summary>
        public static TResult Invoke<TResult, T1, T2>(Enum _topic, T1 _arg1, T2 _arg2)
        {
            return Result<TResult>(Call(_topic.ToString(), _arg1, _arg2));
        }

        /// <summary>
        /// Invokes a string Function topic with two arguments.
        /// </summary>
        public static TResult Invoke<TResult, T1, T2>(string _topic, T1 _arg1, T2 _arg2)
        {
            return Result<TResult>(Call(_topic, _arg1, _arg2));
        }

        /// <summary>
        /// Invokes a Function topic with three arguments.
        /// </summary>
        public static TResult Invoke<TResult, T1, T2, T3>(Enum _topic, T1 _arg1, T2 _arg2, T3 _arg3)
        {
            return Result<TResult>(Call(_topic.ToString(), _arg1, _arg2, _arg3));
        }

        /// <summary>
        /// Invokes a string Function topic with three arguments.
        /// </summary>
        public static TResult Invoke<TResult, T1, T2, T3>(string _topic, T1 _arg1, T2 _arg2, T3 _arg3)
        {
            return Result<TResult>(Call(_topic, _arg1, _arg2, _arg3));
        }

        /// <summary>
        /// Invokes a Function topic with four arguments.
        /// </summary>
        public static TResult Invoke<TResult, T1, T2, T3, T4>(Enum _topic, T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4)
        {
            return Result<TResult>(Call(_topic.ToString(), _arg1, _arg2, _arg3, _arg4));
        }

        /// <summary>
        /// Invokes a string Function topic with four arguments.
        /// </summary>
        public static TResult Invoke<TResult, T1, T2, T3, T4>(string _topic, T1 _arg1, T2 _arg2, T3 _arg3, T4 _arg4)
        {
            return Result<TResult>(Call(_topic, _arg1, _arg2, _arg3, _arg4));
        }

        #endregion

        #region IMPLEMENTATION

        private static TopicEntry GetOrAddEntry(string _name)
        {
            if (!topics.TryGetValue(_name, out TopicEntry entry))
            {
                entry = new TopicEntry();
                topics.Add(_name, entry);
            }
            return entry;
        }

        private static void CreateTopic(string _name, TopicType _topicType, bool _removeOnSceneChange)
        {
            if (Enum.IsDefined(typeof(InternalTopics), _name))
            {
                Debug.LogError("EventManager: the topic name " + _name + " is reserved by the package\n");
                return;
            }

            TopicEntry entry = GetOrAddEntry(_name);
            if (entry.created)
            {
                return;
            }

            entry.created = true;
            entry.topicType = _topicType;
            entry.removeOnSceneChange = _removeOnSceneChange;
        }

        private static void Listen(string _name, Delegate _listener)
        {
            TopicEntry entry = GetOrAddEntry(_name);
            if (!entry.listeners.Contains(_listener))
            {
                entry.listeners.Add(_listener);
            }
        }

        /// <summary>
        /// Calls every listener of the topic in order (a copy, so listeners may add and remove during
        /// the call) and returns the result that the topic yields: the last listener's for a Function
        /// topic, none for an Event topic.
        /// </summary>
        private static object Call(string _name, params object[] _args)
        {
            if (!topics.TryGetValue(_name, out TopicEntry entry))
            {
                return null;
            }

            entry.listeners.RemoveAll(OwnerIsDestroyed);
            object result = null;
            foreach (Delegate listener in entry.listeners.ToArray())
            {
                if (!OwnerIsDestroyed(listener))
                {
                    result = CallListener(_name, listener, _args);
                }
            }
            return entry.topicType == TopicType.Function ? result : null;
        }

        private static object CallListener(string _name, Delegate _listener, object[] _args)
        {
            int parameterCount = _listener.GetType().GetMethod("Invoke").GetParameters().Length;
            if (parameterCount != _args.Length)
            {
                Debug.LogError("EventManager: a listener of " + _name + " takes " + parameterCount + " arguments, the invoke gave " + _args.Length + "\n");
                return null;
            }

            try
            {
                return _listener.DynamicInvoke(_args);
            }
            catch (TargetInvocationException exception)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                return null;
            }
            catch (ArgumentException)
            {
                Debug.LogError("EventManager: the arguments of " + _name + " do not match the listener's parameters\n");
                return null;
            }
        }

        private static TResult Result<TResult>(object _result)
        {
            return _result is TResult result ? result : default;
        }

        /// <summary>
        /// A listener's owner is the delegate's target if it is a UnityEngine.Object, or for a closure the
        /// captured `this`; a destroyed owner (Unity == null) drops the listener.
        /// </summary>
        private static bool OwnerIsDestroyed(Delegate _listener)
        {
            return OwnerIsDestroyed(_listener.Target, 0);
        }

        private static bool OwnerIsDestroyed(object _target, int _depth)
        {
            if (_target == null || _depth > 8)
            {
                return false;
            }

            if (_target is UnityEngine.Object unityObject)
            {
                return unityObject == null;
            }

            foreach (FieldInfo field in OwnerFields(_target.GetType()))
            {
                if (OwnerIsDestroyed(field.GetValue(_target), _depth + 1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The fields of a closure class that hold the captured `this` or an enclosing closure.
        /// </summary>
        private static FieldInfo[] OwnerFields(Type _type)
        {
            if (!ownerFields.TryGetValue(_type, out FieldInfo[] fields))
            {
                fields = Array.FindAll(_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                    _field => _field.Name == CLOSURE_THIS_FIELD || _field.Name.StartsWith(CLOSURE_PARENT_FIELD_PREFIX, StringComparison.Ordinal));
                ownerFields.Add(_type, fields);
            }
            return fields;
        }

        private static void RemoveFlaggedTopics()
        {
            List<string> flagged = new List<string>();
            foreach (KeyValuePair<string, TopicEntry> pair in topics)
            {
                if (pair.Value.removeOnSceneChange)
                {
                    flagged.Add(pair.Key);
                }
            }

            foreach (string name in flagged)
            {
                topics.Remove(name);
            }
        }

        private static void RemoveListenersOfDestroyedOwners()
        {
            foreach (TopicEntry entry in topics.Values)
            {
                entry.listeners.RemoveAll(OwnerIsDestroyed);
            }
        }

        #endregion
    }
}
