// Stand-in for Unity's serializer rules: which fields a scene or prefab stores (on game types: public or [SerializeField],
// not [NonSerialized], static or readonly; of a serializable type: primitives, enums, strings, engine objects,
// [Serializable] classes and structs, one-dimensional arrays and List<T> of those). Stand-in components keep their
// native state in plain fields, so all of their own fields count.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Unity's rules for serialized fields, and a copy of a serialized value that remaps engine-object references.
    /// </summary>
    internal static class SerialRules
    {
        /// <summary>Deepest nesting of plain serialized objects (Unity stops at 10).</summary>
        internal const int MaxDepth = 10;

        /// <summary>Returned by CopyValue for values Unity does not store.</summary>
        internal static readonly object Skip = new object();

        private static readonly Assembly standIns = typeof(Object).Assembly;

        private static readonly Dictionary<Type, FieldInfo[]> gameFields = new Dictionary<Type, FieldInfo[]>();

        private static readonly Dictionary<Type, FieldInfo[]> copiedFields = new Dictionary<Type, FieldInfo[]>();

        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>True for types written in stubs/.</summary>
        internal static bool IsStandIn(Type _type)
        {
            return _type.Assembly == standIns;
        }

        /// <summary>True for a type declared outside the UnityEngine* and DG* namespaces.</summary>
        internal static bool IsGameType(Type _type)
        {
            string ns = _type.Namespace;
            return ns == null || !(ns.StartsWith("UnityEngine", StringComparison.Ordinal) || ns.StartsWith("DG", StringComparison.Ordinal));
        }

        /// <summary>True for the engine's own object-model types, whose state is copied by hand.</summary>
        private static bool IsCore(Type _type)
        {
            return _type == typeof(object) || _type == typeof(ValueType) || _type == typeof(Object) || _type == typeof(Component)
                || _type == typeof(Behaviour) || _type == typeof(MonoBehaviour) || _type == typeof(Transform)
                || _type == typeof(RectTransform) || _type == typeof(GameObject) || _type == typeof(ScriptableObject);
        }

        /// <summary>
        /// Unity's serializable field types.
        /// </summary>
        internal static bool IsSerializableType(Type _type, bool _allowCollection = true)
        {
            if (_type.IsPrimitive || _type.IsEnum || _type == typeof(string) || typeof(Object).IsAssignableFrom(_type))
            {
                return true;
            }
            if (_type.IsArray)
            {
                return _allowCollection && _type.GetArrayRank() == 1 && IsSerializableType(_type.GetElementType(), false);
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return _allowCollection && IsSerializableType(_type.GetGenericArguments()[0], false);
            }
            if (_type.IsAbstract || _type.IsInterface || typeof(Delegate).IsAssignableFrom(_type) || _type.IsPointer)
            {
                return false;
            }
            if (IsStandIn(_type))
            {
                return true;
            }
            string ns = _type.Namespace;
            return _type.IsDefined(typeof(SerializableAttribute), false) && !(ns != null && ns.StartsWith("System", StringComparison.Ordinal));
        }

        /// <summary>
        /// The serialized fields declared by game types (not stand-ins) in the type's hierarchy.
        /// </summary>
        internal static FieldInfo[] GameFields(Type _type)
        {
            if (gameFields.TryGetValue(_type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = _type; t != null && !IsCore(t); t = t.BaseType)
            {
                if (IsStandIn(t))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerialized(f))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            gameFields[_type] = fields;
            return fields;
        }

        /// <summary>
        /// The fields a clone copies: game types' serialized fields and every field of stand-in types.
        /// </summary>
        internal static FieldInfo[] CopiedFields(Type _type)
        {
            if (copiedFields.TryGetValue(_type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = _type; t != null && !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsStandIn(t) ? !f.IsLiteral && !f.IsInitOnly : IsSerialized(f))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            copiedFields[_type] = fields;
            return fields;
        }

        private static bool IsSerialized(FieldInfo _f)
        {
            return !_f.IsStatic && !_f.IsInitOnly && !_f.IsLiteral && !_f.IsDefined(typeof(NonSerializedAttribute), false)
                && (_f.IsPublic || _f.IsDefined(typeof(SerializeField), false))
                && IsSerializableType(_f.FieldType);
        }

        /// <summary>
        /// A new blank instance of a plain type (its constructor runs when it has a parameterless one).
        /// </summary>
        internal static object CreateBlank(Type _type)
        {
            if (_type.IsValueType || _type.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(_type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(_type);
        }

        /// <summary>
        /// Copies the copied fields of one object into another.
        /// </summary>
        internal static void CopyFields(object _source, object _target, Dictionary<Object, Object> _map, int _depth)
        {
            foreach (FieldInfo f in CopiedFields(_source.GetType()))
            {
                object value = CopyValue(f.GetValue(_source), _map, _depth);
                if (value != Skip)
                {
                    f.SetValue(_target, value);
                }
            }
        }

        /// <summary>
        /// A serialized copy of a value: engine objects remapped through the map (kept when outside it), arrays, lists and
        /// plain objects copied, delegates and other framework objects skipped.
        /// </summary>
        internal static object CopyValue(object _value, Dictionary<Object, Object> _map, int _depth)
        {
            if (_value == null)
            {
                return null;
            }
            if (_value is Object o)
            {
                return _map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            Type t = _value.GetType();
            if (t.IsPrimitive || t.IsEnum || _value is string || _value is decimal)
            {
                return _value;
            }
            if (_value is Delegate || _depth > MaxDepth)
            {
                return Skip;
            }
            if (t.IsArray)
            {
                Array source = (Array)_value;
                if (source.Rank != 1)
                {
                    return Skip;
                }
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element = CopyValue(source.GetValue(i), _map, _depth + 1);
                    if (element != Skip)
                    {
                        copy.SetValue(element, i);
                    }
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)_value)
                {
                    object element = CopyValue(item, _map, _depth + 1);
                    if (element != Skip)
                    {
                        copy.Add(element);
                    }
                }
                return copy;
            }
            string ns = t.Namespace;
            if (t.IsValueType && IsStandIn(t))
            {
                return _value;
            }
            if (ns != null && ns.StartsWith("System", StringComparison.Ordinal))
            {
                return t.IsValueType ? _value : Skip;
            }
            object blank = CreateBlank(t);
            CopyFields(_value, blank, _map, _depth + 1);
            return blank;
        }
    }
}
