// Stand-in for UnityEngine.JsonUtility (Unity engine core), with Unity's serializer rules: the public and [SerializeField]
// instance fields (not properties, not [NonSerialized], not static or readonly) of [Serializable] types; arrays and List<T>
// of those; enums as ints; a null nested object is written as a default one and a null string or array as empty;
// references to engine objects are skipped; the top level must be an object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Converts objects to and from JSON with Unity's serializer rules.
    /// </summary>
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        /// <summary>
        /// The JSON of an object's serialized fields ("" for null).
        /// </summary>
        public static string ToJson(object _obj)
        {
            return ToJson(_obj, false);
        }

        /// <summary>
        /// The JSON of an object's serialized fields, indented by four spaces when pretty ("" for null).
        /// </summary>
        public static string ToJson(object _obj, bool _prettyPrint)
        {
            if (_obj == null)
            {
                return string.Empty;
            }
            JsonWriterOptions options = new JsonWriterOptions
            {
                Indented = _prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            };
            using MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
            {
                WriteObject(writer, _obj, 0);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        /// <summary>
        /// A new T filled from JSON (default for null or empty text).
        /// </summary>
        public static T FromJson<T>(string _json)
        {
            return (T)FromJson(_json, typeof(T));
        }

        /// <summary>
        /// A new object of a type filled from JSON (null for null or empty text).
        /// </summary>
        public static object FromJson(string _json, Type _type)
        {
            if (string.IsNullOrEmpty(_json))
            {
                return null;
            }
            object target = StandIn.SerialRules.CreateBlank(_type);
            ReadObject(ParseObject(_json), target, 0);
            return target;
        }

        /// <summary>
        /// Overwrites an existing object's serialized fields with the ones present in JSON.
        /// </summary>
        public static void FromJsonOverwrite(string _json, object _objectToOverwrite)
        {
            if (string.IsNullOrEmpty(_json))
            {
                return;
            }
            ReadObject(ParseObject(_json), _objectToOverwrite, 0);
        }

        private static JsonObject ParseObject(string _json)
        {
            JsonNode node = JsonNode.Parse(_json, null, new JsonDocumentOptions { AllowTrailingCommas = true });
            if (node is JsonObject obj)
            {
                return obj;
            }
            throw new ArgumentException("JSON must represent an object type.");
        }

        // ---------- which fields ----------

        private static List<FieldInfo> SerializedFields(Type _type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = _type; t != null && t != typeof(object) && t != typeof(ValueType) && !IsEngineBase(t); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (marked && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSupported(f.FieldType))
                    {
                        fields.Add(f);
                    }
                }
            }
            return fields;
        }

        private static bool IsEngineBase(Type _type)
        {
            return typeof(Object).IsAssignableFrom(_type) && _type.Namespace != null && _type.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
        }

        private static bool IsSupported(Type _type)
        {
            Type element = ElementType(_type);
            if (element != null)
            {
                return ElementType(element) == null && IsSupportedSingle(element);
            }
            return IsSupportedSingle(_type);
        }

        private static bool IsSupportedSingle(Type _type)
        {
            return IsLeaf(_type) || IsComposite(_type);
        }

        private static bool IsLeaf(Type _type)
        {
            return _type.IsPrimitive || _type.IsEnum || _type == typeof(string);
        }

        private static bool IsComposite(Type _type)
        {
            // Types derived from the engine's Object never count as composite here, so fields that
            // reference engine objects are left out of the JSON. Unity's own JsonUtility instead
            // writes such references as the referenced object's instance ID.
            return !_type.IsAbstract && !_type.IsInterface && !typeof(Object).IsAssignableFrom(_type)
                && _type.IsDefined(typeof(SerializableAttribute), false)
                && (_type.Namespace == null || !_type.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static Type ElementType(Type _type)
        {
            if (_type.IsArray && _type.GetArrayRank() == 1)
            {
                return _type.GetElementType();
            }
            if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return _type.GetGenericArguments()[0];
            }
            return null;
        }

        // ---------- writing ----------

        private static void WriteObject(Utf8JsonWriter _writer, object _obj, int _depth)
        {
            _writer.WriteStartObject();
            if (_depth <= MaxDepth)
            {
                foreach (FieldInfo f in SerializedFields(_obj.GetType()))
                {
                    _writer.WritePropertyName(f.Name);
                    WriteValue(_writer, f.FieldType, f.GetValue(_obj), _depth);
                }
            }
            _writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter _writer, Type _type, object _value, int _depth)
        {
            Type element = ElementType(_type);
            if (element != null)
            {
                _writer.WriteStartArray();
                if (_value != null)
                {
                    foreach (object item in (IEnumerable)_value)
                    {
                        WriteValue(_writer, element, item, _depth);
                    }
                }
                _writer.WriteEndArray();
            }
            else if (_type == typeof(string))
            {
                _writer.WriteStringValue((string)_value ?? string.Empty);
            }
            else if (_type == typeof(bool))
            {
                _writer.WriteBooleanValue((bool)_value);
            }
            else if (_type == typeof(float))
            {
                _writer.WriteNumberValue((float)_value);
            }
            else if (_type == typeof(double))
            {
                _writer.WriteNumberValue((double)_value);
            }
            else if (_type == typeof(ulong))
            {
                _writer.WriteNumberValue((ulong)_value);
            }
            else if (_type.IsEnum || _type.IsPrimitive)
            {
                _writer.WriteNumberValue(Convert.ToInt64(_value));
            }
            else
            {
                WriteObject(_writer, _value ?? StandIn.SerialRules.CreateBlank(_type), _depth + 1);
            }
        }

        // ---------- reading ----------

        private static void ReadObject(JsonObject _json, object _target, int _depth)
        {
            if (_depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(_target.GetType()))
            {
                if (_json.TryGetPropertyValue(f.Name, out JsonNode node))
                {
                    f.SetValue(_target, ReadValue(node, f.FieldType, f.GetValue(_target), _depth));
                }
            }
        }

        private static object ReadValue(JsonNode _node, Type _type, object _current, int _depth)
        {
            Type element = ElementType(_type);
            if (element != null)
            {
                List<object> items = new List<object>();
                if (_node is JsonArray array)
                {
                    foreach (JsonNode item in array)
                    {
                        items.Add(ReadValue(item, element, null, _depth));
                    }
                }
                if (_type.IsArray)
                {
                    Array result = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        result.SetValue(items[i], i);
                    }
                    return result;
                }
                IList list = (IList)Activator.CreateInstance(_type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            if (_type == typeof(string))
            {
                return _node is JsonValue s && s.GetValueKind() == JsonValueKind.String ? s.GetValue<string>() : _node?.ToJsonString() ?? string.Empty;
            }
            if (_type == typeof(bool))
            {
                return _node != null && _node.GetValueKind() == JsonValueKind.True;
            }
            if (_type.IsPrimitive || _type.IsEnum)
            {
                return ReadNumber(_node, _type);
            }
            object target = _current ?? StandIn.SerialRules.CreateBlank(_type);
            if (_node is JsonObject obj)
            {
                ReadObject(obj, target, _depth + 1);
            }
            return target;
        }

        private static object ReadNumber(JsonNode _node, Type _type)
        {
            Type numberType = _type.IsEnum ? Enum.GetUnderlyingType(_type) : _type;
            object number;
            if (_node == null || _node.GetValueKind() != JsonValueKind.Number)
            {
                number = Convert.ChangeType(0, numberType);
            }
            else if (numberType == typeof(float) || numberType == typeof(double))
            {
                number = Convert.ChangeType(_node.GetValue<double>(), numberType);
            }
            else if (numberType == typeof(ulong))
            {
                number = _node.GetValue<ulong>();
            }
            else
            {
                JsonElement e = _node.GetValue<JsonElement>();
                number = Convert.ChangeType(e.TryGetInt64(out long l) ? l : (long)e.GetDouble(), numberType);
            }
            return _type.IsEnum ? Enum.ToObject(_type, number) : number;
        }
    }
}
