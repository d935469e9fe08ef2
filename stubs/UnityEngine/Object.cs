// Stand-in for UnityEngine.Object (Unity engine core): names, instance ids, Unity's == null after Destroy,
// Destroy / DestroyImmediate / DestroyObject, Instantiate as a deep clone, DontDestroyOnLoad, FindObject(s)OfType.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; compares equal to null once destroyed.
    /// </summary>
    public class Object
    {
        private static int nextInstanceId;

        private readonly int instanceId = ++nextInstanceId;

        private string objectName = "";

        /// <summary>True once the object was destroyed.</summary>
        internal bool destroyed;

        /// <summary>
        /// The object's name (a component's name is its game object's name).
        /// </summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string _value)
        {
            objectName = _value;
        }

        /// <summary>
        /// The object's unique id, increasing in creation order.
        /// </summary>
        public int GetInstanceID()
        {
            return instanceId;
        }

        /// <summary>
        /// Unity's equality: a destroyed object equals null.
        /// </summary>
        public override bool Equals(object _other)
        {
            if (_other == null)
            {
                return destroyed;
            }
            return _other is Object o && this == o;
        }

        /// <summary>
        /// The instance id.
        /// </summary>
        public override int GetHashCode()
        {
            return instanceId;
        }

        /// <summary>
        /// "name (Type)".
        /// </summary>
        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool IsNull(Object _o)
        {
            return ReferenceEquals(_o, null) || _o.destroyed;
        }

        /// <summary>
        /// Same object, or both null / destroyed.
        /// </summary>
        public static bool operator ==(Object _x, Object _y)
        {
            bool xNull = IsNull(_x);
            bool yNull = IsNull(_y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(_x, _y);
        }

        /// <summary>
        /// Not the same object.
        /// </summary>
        public static bool operator !=(Object _x, Object _y)
        {
            return !(_x == _y);
        }

        /// <summary>
        /// True when the object exists and was not destroyed.
        /// </summary>
        public static implicit operator bool(Object _o)
        {
            return !IsNull(_o);
        }

        /// <summary>
        /// Destroys the object (a game object with its children and components) at the end of the frame.
        /// </summary>
        public static void Destroy(Object _obj)
        {
            Engine.DestroyLater(_obj);
        }

        /// <summary>
        /// Destroys the object at once.
        /// </summary>
        public static void DestroyImmediate(Object _obj)
        {
            Engine.DestroyNow(_obj);
        }

        /// <summary>
        /// The old name of Destroy.
        /// </summary>
        public static void DestroyObject(Object _obj)
        {
            Engine.DestroyLater(_obj);
        }

        /// <summary>
        /// Keeps the object's root game object alive across Single scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object _target)
        {
            Engine.KeepOnLoad(_target);
        }

        /// <summary>
        /// The first live component of that type on an active object, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Every live component of that type on an active object.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T asObject)
                {
                    found.Add(asObject);
                }
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// A deep clone of the object (a game object with its whole hierarchy), live in the active scene.
        /// </summary>
        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Cloner.Instantiate(_original, null, false, false, default, default);
        }

        /// <summary>
        /// A deep clone placed under the parent, keeping its local position.
        /// </summary>
        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            return (T)Cloner.Instantiate(_original, _parent, false, false, default, default);
        }

        /// <summary>
        /// A deep clone placed under the parent, keeping its world position when worldPositionStays.
        /// </summary>
        public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(_original, _parent, _worldPositionStays, false, default, default);
        }

        /// <summary>
        /// A deep clone at that position and rotation.
        /// </summary>
        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            return (T)Cloner.Instantiate(_original, null, false, true, _position, _rotation);
        }

        /// <summary>
        /// A deep clone under the parent at that world position and rotation.
        /// </summary>
        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object
        {
            return (T)Cloner.Instantiate(_original, _parent, true, true, _position, _rotation);
        }
    }
}
