// Stand-in for Unity's asset deserialization: builds ScriptableObjects and prefabs from the shipped JSON assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Reads one asset file: {"type", "fields"} is a ScriptableObject, {"name", "components", "children"} a prefab.
    /// Serialized fields (public or [SerializeField]) are set by name; enums are read by member name; what the file
    /// leaves null is filled as a scene file would hold it (art placeholders, empty lists, new [Serializable]
    /// instances, and inside a prefab a child object for a component or GameObject field).
    /// </summary>
    internal static class AssetReader
    {

        /// <summary>
        /// The asset that the JSON text describes; declared is the type asked for when the file names none.
        /// </summary>
        public static Object Read(string _json, Type _declared)
        {
            using (JsonDocument doc = JsonDocument.Parse(_json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                return (Object)ReadValue(doc.RootElement, _declared);
            }
        }

        private static object ReadValue(JsonElement _json, Type _type)
        {
            if (_json.ValueKind == JsonValueKind.Null)
            {
                // A JSON null for an art type (a UnityEngine.Object that is not a component,
                // GameObject or ScriptableObject) gives a new object of that type with an empty
                // name here, while Unity leaves an unassigned reference null.
                return IsArt(_type) ? Placeholder(_type, "") : (_type.IsValueType ? Activator.CreateInstance(_type) : null);
            }
            if (_type.IsEnum)
            {
                return _json.ValueKind == JsonValueKind.String ? Enum.Parse(_type, _json.GetString()) : Enum.ToObject(_type, _json.GetInt64());
            }
            if (_type == typeof(string))
            {
                return _json.GetString();
            }
            if (_type == typeof(bool))
            {
                return _json.GetBoolean();
            }
            if (_type.IsPrimitive || _type == typeof(decimal))
            {
                return Convert.ChangeType(_json.GetDouble(), _type);
            }
            if (_type.IsArray)
            {
                Type element = _type.GetElementType();
                List<object> items = _json.EnumerateArray().Select(x => ReadValue(x, element)).ToList();
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            if (IsList(_type))
            {
                IList list = (IList)Activator.CreateInstance(_type);
                foreach (JsonElement item in _json.EnumerateArray())
                {
                    list.Add(ReadValue(item, _type.GetGenericArguments()[0]));
                }
                return list;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(_type) || (_type == typeof(Object) && _json.TryGetProperty("type", out _)))
            {
                return ReadScriptableObject(_json, _type);
            }
            if (typeof(GameObject).IsAssignableFrom(_type) || (_type == typeof(Object) && _json.TryGetProperty("components", out _)))
            {
                return ReadPrefab(_json);
            }
            if (typeof(Component).IsAssignableFrom(_type))
            {
                return ReadPrefab(_json).GetComponent(_type);
            }
            if (IsArt(_type))
            {
                return Placeholder(_type, _json.ValueKind == JsonValueKind.String ? _json.GetString() : "");
            }
            object instance = SerialRules.CreateBlank(_type);
            SetFields(instance, _json);
            return instance;
        }

        private static ScriptableObject ReadScriptableObject(JsonElement _json, Type _declared)
        {
            Type type = _json.TryGetProperty("type", out JsonElement typeName) ? FindType(typeName.GetString()) : _declared;
            ScriptableObject asset = ScriptableObject.CreateInstance(type);
            asset.name = type.Name;
            if (_json.TryGetProperty("fields", out JsonElement fields))
            {
                SetFields(asset, fields);
            }
            Fill(asset, null, null, 0);
            return asset;
        }

        private static GameObject ReadPrefab(JsonElement _json)
        {
            List<Component> prefab = new List<Component>();
            GameObject root = Build(_json, prefab);
            foreach (Component component in prefab.ToList())
            {
                if (IsGameType(component.GetType()))
                {
                    Fill(component, component.gameObject, prefab, 0);
                }
            }
            return root;
        }

        private static GameObject Build(JsonElement _json, List<Component> _prefab)
        {
            GameObject gameObject = Engine.CreateAsset(_json.TryGetProperty("name", out JsonElement name) ? name.GetString() : "Prefab");
            if (_json.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    Build(child, _prefab).transform.SetParent(gameObject.transform);
                }
            }
            if (_json.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement entry in components.EnumerateArray())
                {
                    Component component = Add(gameObject, FindType(entry.GetProperty("type").GetString()), _prefab);
                    if (entry.TryGetProperty("fields", out JsonElement fields))
                    {
                        SetFields(component, fields);
                    }
                }
            }
            return gameObject;
        }

        private static Component Add(GameObject _gameObject, Type _type, List<Component> _prefab)
        {
            Component component = _type.IsInstanceOfType(_gameObject.transform) ? _gameObject.transform : _gameObject.AddComponent(_type);
            _prefab.Add(component);
            return component;
        }

        private static void SetFields(object _target, JsonElement _fields)
        {
            foreach (JsonProperty property in _fields.EnumerateObject())
            {
                FieldInfo field = SerializedFields(_target.GetType()).FirstOrDefault(x => x.Name == property.Name);
                if (field == null)
                {
                    // A JSON name that matches no serialized field throws here; Unity drops
                    // serialized data whose field no longer exists without raising an error.
                    throw new InvalidOperationException("Asset field " + _target.GetType().Name + "." + property.Name + " does not exist");
                }
                field.SetValue(_target, ReadValue(property.Value, field.FieldType));
            }
        }

        /// <summary>
        /// Fills what a scene file would hold for every serialized field still null, as the scene loader does.
        /// </summary>
        private static void Fill(object _target, GameObject _owner, List<Component> _prefab, int _depth)
        {
            if (_depth > SerialRules.MaxDepth)
            {
                return;
            }
            foreach (FieldInfo field in SerializedFields(_target.GetType()))
            {
                object value = field.GetValue(_target);
                Type type = field.FieldType;
                if (value == null)
                {
                    value = NewValue(type, field.Name, _owner, _prefab, _depth);
                    if (value != null)
                    {
                        field.SetValue(_target, value);
                    }
                    continue;
                }
                if (value is IList list && (type.IsArray || IsList(type)))
                {
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] == null)
                        {
                            list[i] = NewValue(element, field.Name, _owner, _prefab, _depth);
                        }
                        else if (IsSerializableClass(element))
                        {
                            Fill(list[i], _owner, _prefab, _depth + 1);
                        }
                    }
                }
                else if (IsSerializableClass(type))
                {
                    Fill(value, _owner, _prefab, _depth + 1);
                }
            }
        }

        private static object NewValue(Type _type, string _name, GameObject _owner, List<Component> _prefab, int _depth)
        {
            if (_type == typeof(string))
            {
                return "";
            }
            if (_type.IsArray)
            {
                return Array.CreateInstance(_type.GetElementType(), 0);
            }
            if (IsList(_type))
            {
                return Activator.CreateInstance(_type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(_type))
            {
                // An unset ScriptableObject field takes what ShippedAssets.ForType returns for its
                // type, or a new instance when that is null, whereas Unity keeps such a field
                // null.
                return ShippedAssets.ForType(_type) ?? ScriptableObject.CreateInstance(_type);
            }
            if (IsArt(_type))
            {
                // An unset art field gets a new object of its type named after the field; in Unity
                // the reference stays null.
                return Placeholder(_type, _name);
            }
            // An unset GameObject or concrete component field gets an object from Child inside a
            // prefab, and stays null outside one, where _owner is null; Unity leaves such a
            // reference null in both cases.
            if (typeof(GameObject) == _type || (typeof(Component).IsAssignableFrom(_type) && !_type.IsAbstract))
            {
                return _owner == null ? null : Child(_type, _name, _owner, _prefab);
            }
            if (IsSerializableClass(_type))
            {
                object instance = SerialRules.CreateBlank(_type);
                Fill(instance, _owner, _prefab, _depth + 1);
                return instance;
            }
            return null;
        }

        /// <summary>
        /// Inside a prefab: a game component found in the prefab, else the child named after the field that the
        /// file holds (when it has that component; of several so named, each component is taken by one field), else a
        /// new child named after the field.
        /// </summary>
        private static object Child(Type _type, string _name, GameObject _owner, List<Component> _prefab)
        {
            Component found = _prefab.FirstOrDefault(_type.IsInstanceOfType);
            if (IsGameType(_type) && found != null)
            {
                return found;
            }
            // A named child's component that a field takes leaves the prefab's list, so the next field so named
            // takes the next child.
            Transform named = _owner.transform.children.FirstOrDefault(x => x.gameObject.name == _name
                && (_type == typeof(GameObject) || _prefab.Contains(x.gameObject.GetComponent(_type))));
            if (named != null)
            {
                if (_type == typeof(GameObject))
                {
                    return named.gameObject;
                }
                Component taken = named.gameObject.GetComponent(_type);
                _prefab.Remove(taken);
                return taken;
            }
            GameObject child = Engine.CreateAsset(_name);
            child.transform.SetParent(_owner.transform);
            if (_type == typeof(GameObject))
            {
                return child;
            }
            Component component = Add(child, _type, _prefab);
            if (IsGameType(_type))
            {
                Fill(component, child, _prefab, 0);
            }
            return component;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type _type)
        {
            for (Type type = _type; type != null && type != typeof(object) && type != typeof(MonoBehaviour) && type != typeof(ScriptableObject) && type != typeof(Component) && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static Object Placeholder(Type _type, string _name)
        {
            Object art = (Object)Activator.CreateInstance(_type, true);
            art.name = _name ?? "";
            return art;
        }

        private static Type FindType(string _name)
        {
            foreach (string assemblyName in new[] { "Game", "Stubs" })
            {
                Assembly assembly = Assembly.Load(assemblyName);
                Type found = assembly.GetType(_name) ?? assembly.GetTypes().FirstOrDefault(x => x.Name == _name);
                if (found != null)
                {
                    return found;
                }
            }
            throw new InvalidOperationException("Asset type " + _name + " not found");
        }

        private static bool IsList(Type _type)
        {
            return _type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsArt(Type _type)
        {
            return typeof(Object).IsAssignableFrom(_type) && _type != typeof(Object) && !typeof(Component).IsAssignableFrom(_type)
                && !typeof(GameObject).IsAssignableFrom(_type) && !typeof(ScriptableObject).IsAssignableFrom(_type);
        }

        private static bool IsSerializableClass(Type _type)
        {
            return !_type.IsPrimitive && !_type.IsEnum && _type != typeof(string) && !_type.IsArray && !IsList(_type)
                && !typeof(Object).IsAssignableFrom(_type) && (_type.Attributes & TypeAttributes.Serializable) != 0
                && !_type.IsAbstract && _type.IsClass;
        }

        private static bool IsGameType(Type _type)
        {
            return SerialRules.IsGameType(_type) && !SerialRules.IsStandIn(_type);
        }
    }
}
